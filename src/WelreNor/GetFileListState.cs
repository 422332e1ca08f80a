/*
 * Starts the file-list download on ResDownloadMgr and polls it each frame. Success leads to
 * CompareFileList, and failure goes to Loading without retrying.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class GetFileListState : GameStateBase
    {
        public override void StateEnter()
        {
            Debug.Log("WelreNor GetFileListState Enter!");
            
            InitLoadingView loadingView = Singleton<InitModule>.Instance.GInitLoadingView;

            loadingView.SetLoadingPercent(0.0f);
            loadingView.SetLoadingText(GameConstant.LoadingWords[5]);
            Singleton<ResDownloadMgr>.Instance.StartGetFileList();
        }
        
        public override void StateUpdate()
        {
            // Nothing happens until the manager reports finished; the success flag is read only
            // after that.
            if (Singleton<ResDownloadMgr>.Instance.IsGetFileListFinish) 
            {
                if (Singleton<ResDownloadMgr>.Instance.IsGetFileListSuccess)
                {
                    GameStateMachine.GetInstance().ChangeState(GameStateID.CompareFileList);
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
