/*
 * Decides at startup whether resources need checking. On entry it sends a device ping, then either
 * jumps straight to Loading or asks ResDownloadMgr for the newest resource version. StateUpdate
 * polls the manager each frame until that request finishes, then compares the server version with
 * the one stored in UserRecord: a match or a failed request goes to Loading, and a mismatch goes
 * to GetFileList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class CheckResState : GameStateBase
    {
        public override void StateEnter()
        {
            Debug.Log("WelreNor CheckResState Enter!");
            
            // The ping goes out before the branch, so it is sent even when the update check is
            // skipped.
            SendDeviceCount();

            // Skips the check when UpdateResEnable is off (default false) or server config shenhe
            // is "1"; Loading becomes current at once, so this state's StateUpdate never runs.
            if (GameConfig.GetClientConfigBool("UpdateResEnable", false) == false ||
                GameConfig.GetServerConfig("shenhe") == "1")
            {
                GameStateMachine.GetInstance().ChangeState(GameStateID.Loading);
            }else
            {
                InitLoadingView loadingView = Singleton<InitModule>.Instance.GInitLoadingView;
                loadingView.SetLoadingPercent(0.0f);
                loadingView.SetLoadingText(GameConstant.LoadingWords[4]);
                Singleton<ResDownloadMgr>.Instance.StartGetVersion();               
            }

        }
        
        public override void StateUpdate()
        {
            if (Singleton<ResDownloadMgr>.Instance.IsGetVersionFinish)
            {
                if (Singleton<ResDownloadMgr>.Instance.IsGetVersionSuccess)
                {
                    int newResVersion = Singleton<ResDownloadMgr>.Instance.NewVersion;
                    // A missing ResVersion reads as 0, which FirstEnterState also writes; e.g.
                    // server 12 against local 0 leads to GetFileList.
                    int localResVersion = Singleton<UserRecord>.Instance.GetInt("ResVersion", 0);
                    Debug.LogFormat("CheckVersion : {0} {1}", localResVersion, newResVersion);
                    if (localResVersion == newResVersion)
                    {
                        GameStateMachine.GetInstance().ChangeState(GameStateID.Loading);
                    }else
                    {
                        GameStateMachine.GetInstance().ChangeState(GameStateID.GetFileList);                      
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

        void SendDeviceCount()
        {
            var url = GameConfig.GetServerConfig("admin_url") + GameConfig.GetServerConfig("pos_url");
            var reqParams = new Dictionary<string, string>
            {
                { "channel", GameConfig.GetClientConfig(GameConstant.DitchIDKey , String.Empty) },
                { "dev", GameTool.GetDeviceID() },
                { "pos", "1" },
                { "time", GameTool.GetTimeStamp().ToString() }
            };
            var srcUrl = GameTool.CalculateGetUrl(url, reqParams);
            // Both callbacks ignore the response, so nothing waits on this request.
            HttpRequest.CreateGetRequest(srcUrl, (data) =>
            {
                return;
            }, (data) =>
            {
                return;
            });
        }
    }
}
