/*
 * Defines the calls the state machine makes: StateEnter on switch-in, StateUpdate each frame and
 * StateQuit on switch-out.
 */
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public abstract class GameStateBase 
    {

        public abstract void StateEnter();
        
        public abstract void StateUpdate();

        public abstract void StateQuit();
    }
}
