/*
 * Resets the loading view and starts the script-list check on ResDownloadMgr, then switches to
 * Loading within the same StateEnter, so it never waits for the check to finish.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class CheckScriptListState : GameStateBase
    {
        public override void StateEnter()
        {
            Debug.Log("WelreNor CheckScriptListState Enter!");
            InitLoadingView loadingView = Singleton<InitModule>.Instance.GInitLoadingView;

            loadingView.SetLoadingPercent(0.0f);
            loadingView.SetLoadingText(GameConstant.LoadingWords[5]);
            Singleton<ResDownloadMgr>.Instance.StartCheckScriptList();
            GameStateMachine.GetInstance().ChangeState(GameStateID.Loading);
        }

        public override void StateUpdate()
        {
        }

        public override void StateQuit()
        {
        }

    }

}
