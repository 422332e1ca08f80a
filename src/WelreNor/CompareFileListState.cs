/*
 * Asks ResDownloadMgr to compare file lists and, once that finishes, chooses the next state from
 * the number of bytes left to download. With nothing to download it records the new version and
 * goes to Loading. Bytes at the configured priority go to UpdateRes, sometimes after a download
 * prompt. A failed list, or nothing at that priority, goes to Loading.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class CompareFileListState : GameStateBase
    {
        /// <summary>
        /// This flag is public and is not reset in StateEnter, so the total size is logged only the
        /// first time this instance sees a finished comparison.
        /// </summary>
        public bool isShowDownloadLen = false;
        /// <summary>
        /// Reset on each entry; it stops the prompt from reopening on every frame while the player
        /// has not yet answered.
        /// </summary>
        private bool mIsShowTips = false;
        public override void StateEnter()
        {
            Debug.Log("WelreNor CompareFileListState Enter!");
            mIsShowTips = false;
            
            InitLoadingView loadingView = Singleton<InitModule>.Instance.GInitLoadingView;

            loadingView.SetLoadingPercent(0.0f);            
            loadingView.SetLoadingText(GameConstant.LoadingWords[8]);
            Singleton<ResDownloadMgr>.Instance.StartCompareFileList();
        }
        
        public override void StateUpdate()
        {
            if (Singleton<ResDownloadMgr>.Instance.IsCompareFileListFinish)
            {
                if (Singleton<ResDownloadMgr>.Instance.IsGetFileListSuccess)
                {                   
                    // The priority-0 length serves as the full amount, both for logging and for
                    // the nothing-to-update test; 1048576 bytes logs as 1m.
                    int allSize = Singleton<ResDownloadMgr>.Instance.GetDownloadLenByPriority(0);
                    if (isShowDownloadLen == false)
                    {
                        isShowDownloadLen = true;
                        Debug.Log("allDownloadLen:" + (allSize / 1024.0f / 1024.0f) + "m");
                    }
                    
                    // Saving NewVersion here lets CheckResState see matching versions on the next
                    // run and go straight to Loading.
                    if (allSize == 0)
                    {
                        //不需要更新资源
                        Singleton<UserRecord>.Instance.SetInt("ResVersion", Singleton<ResDownloadMgr>.Instance.NewVersion);
                        GameStateMachine.GetInstance().ChangeState(GameStateID.Loading);
                    }else
                    {
                        // DownloadPriority defaults to 0, the same query as allSize, so by default
                        // curNeedDownloadLen equals allSize.
                        int downloadPriority = GameConfig.GetClientConfigInt("DownloadPriority", 0);
                        int curNeedDownloadLen = Singleton<ResDownloadMgr>.Instance.GetDownloadLenByPriority(downloadPriority);
                        if (curNeedDownloadLen > 0)
                        {
                            // Prompt once per entry, only when not on a local area network and
                            // District is not 2; declining quits the application.
                            if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork && GameConfig.GetClientConfigInt("District", 0) != 2)
                            {
                                if (mIsShowTips)
                                {
                                    return;
                                }
                                mIsShowTips = true;
                                // LoadingWords[9] takes one size in megabytes; 5242880 bytes shows
                                // as 5.00.
                                string tipMsg = string.Format(GameConstant.LoadingWords[9], curNeedDownloadLen / 1024.0f / 1024.0f);
                                Singleton<InitModule>.Instance.GInitLoadingView.ShowDownloadTips(tipMsg, ()=>
                                {
                                    GameStateMachine.GetInstance().ChangeState(GameStateID.UpdateRes);
                                }, () =>
                                {
                                    Application.Quit();
                                });
                            }else
                            {
                                GameStateMachine.GetInstance().ChangeState(GameStateID.UpdateRes);
                            }
                        }else
                        {
                            GameStateMachine.GetInstance().ChangeState(GameStateID.Loading);
                        }

                    }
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
