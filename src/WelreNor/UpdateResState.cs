/*
 * Runs the resource download step of startup: entering zeroes the bar and starts ResDownloadMgr at
 * the DownloadPriority client setting (0 when unset), each update shows downloaded and total
 * megabytes with their fraction, and once the manager is finished it moves to GetScriptList on
 * success or Loading on failure.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// Downloads what CompareFileListState counted at the configured priority, showing progress.
    /// The version is stored only when nothing is left to download; GetScriptList follows.
    /// </summary>
    [DoNotToLua]
    public class UpdateResState : GameStateBase
    {
        public override void StateEnter()
        {
            Debug.Log("WelreNor UpdateResState Enter!");
            Singleton<InitModule>.Instance.GInitLoadingView.SetLoadingPercent(0.0f);
            Singleton<ResDownloadMgr>.Instance.StartDownload(GameConfig.GetClientConfigInt("DownloadPriority", 0));
        }

        public override void StateUpdate()
        {
            ResDownloadMgr mgr = Singleton<ResDownloadMgr>.Instance;
            InitLoadingView loadingView = Singleton<InitModule>.Instance.GInitLoadingView;
            loadingView.SetLoadingText(string.Format(GameConstant.LoadingWords[6], mgr.DownloadedLen / 1024.0f / 1024.0f, mgr.DownloadTotalLen / 1024.0f / 1024.0f));
            // A zero total shows a full bar instead of dividing by zero; otherwise 5 MB done of 20
            // MB gives 0.25.
            loadingView.SetLoadingPercent(mgr.DownloadTotalLen == 0 ? 1.0f : (float)mgr.DownloadedLen / mgr.DownloadTotalLen);
            if (mgr.IsDownloadFinish)
            {
                if (mgr.IsDownloadSuccess)
                {
                    // The version is written only when nothing is left at priority 0, so a
                    // download at priority 1 that leaves priority-2 files behind keeps the stored
                    // version as it was.
                    if (mgr.GetDownloadLenByPriority(0) == 0)
                    {
                        Singleton<UserRecord>.Instance.SetInt("ResVersion", mgr.NewVersion);
                    }
                    GameStateMachine.GetInstance().ChangeState(GameStateID.GetScriptList);
                }
                else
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
