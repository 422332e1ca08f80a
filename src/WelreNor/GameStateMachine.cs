/*
 * Keeps a table of states by id plus one current state, and forwards each Update call to that
 * state's StateUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelreNor
{ 
    public class GameStateMachine : Singleton<GameStateMachine>
    {
        public GameStateMachine()
        {
        }
        
        public static GameStateMachine GetInstance()
        {
            return Singleton<GameStateMachine>.Instance;
        }
        
        private GameStateBase mCurState = null;
        
        private Dictionary<GameStateID, GameStateBase> mStateMap = new Dictionary<GameStateID, GameStateBase>();
        
        public void Update()
        {
            if (mCurState != null)
            {
                mCurState.StateUpdate();
            }
        }
        
        
        public void AddState(GameStateID id, GameStateBase state)
        {
            // Dictionary.Add throws if the id is already registered.
            mStateMap.Add(id, state);
        }
        
        
        public void ChangeState(GameStateID id)
        {
            // The indexer throws KeyNotFoundException for an unregistered id, so the null check
            // only skips ids registered with a null state.
            GameStateBase newState = mStateMap[id];
            if (newState != null)
            {
                if (mCurState != null)
                {
                    mCurState.StateQuit();
                }
                
                // The new state becomes current before StateEnter, so a ChangeState called from
                // inside StateEnter quits it properly and the later state wins.
                mCurState = newState;
                mCurState.StateEnter();
            }
        }
    }
}
