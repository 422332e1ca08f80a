using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// The last startup state: the game's own loading takes over from here.
    /// </summary>
    [DoNotToLua]
    public class LoadingState : GameStateBase
    {
        public override void StateEnter()
        {
            Debug.Log("WelreNor LoadingState Enter!");
            Singleton<InitModule>.Instance.GInitLoadingView.SetLoadingText(GameConstant.LoadingWords[0]);
        }

        public override void StateUpdate()
        {
        }

        public override void StateQuit()
        {
        }
    }
}
