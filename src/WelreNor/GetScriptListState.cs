/*
 * Starts fetching the script list from ResDownloadMgr and waits for it frame by frame. A
 * successful fetch goes to CheckScriptList and a failed one to Loading.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class GetScriptListState : GameStateBase {
        public GetScriptListState()
        {
        }
        
        public override void StateEnter()
        {
            Debug.Log("WelreNor GetScriptListState Enter!");
            
            InitLoadingView loadingView = Singleton<InitModule>.Instance.GInitLoadingView;

            loadingView.SetLoadingPercent(0.0f);
            loadingView.SetLoadingText(GameConstant.LoadingWords[5]);
            Singleton<ResDownloadMgr>.Instance.StartGetScriptList();
        }

        public override void StateUpdate()
        {
            // Until IsGetScriptListFinish turns true the state only idles, and nothing here times
            // out, so an unfinished request keeps the game in this state.
            if (Singleton<ResDownloadMgr>.Instance.IsGetScriptListFinish) {
                if (Singleton<ResDownloadMgr>.Instance.IsGetScriptListSuccess)
                {
                    GameStateMachine.GetInstance().ChangeState(GameStateID.CheckScriptList);
                }else
                {
                    GameStateMachine.GetInstance().ChangeState(GameStateID.Loading);
                }
            }
        }
        
        public override void StateQuit()
        {
        }
        
    }
}
