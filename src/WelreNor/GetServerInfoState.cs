/*
 * Fetches the server-side config that later states read. Each frame StateUpdate first waits for
 * the SDK to supply a channel id and stores it in client config, then sends one signed GET to the
 * root URL. The success callback loads the JSON reply into server config and sets a flag that
 * moves on to CheckResVersion. Any failure shows a message box whose OK button re-enters this
 * state to try again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class GetServerInfoState : GameStateBase
    {
        /// <summary>
        /// mIsRequest allows one request per entry, mIsFinish is set by the success callback, and
        /// mSyncDitchID marks that the SDK channel id has been copied.
        /// </summary>
        private bool mIsRequest = false;
        private bool mIsFinish = false;
        private bool mSyncDitchID = false;
        
        public override void StateEnter()
        {
            Debug.Log("WelreNor GetServerInfoState Enter!");
            Singleton<InitModule>.Instance.GInitLoadingView.SetLoadingPercent(0.0f);
            Singleton<InitModule>.Instance.GInitLoadingView.SetLoadingText(GameConstant.LoadingWords[1]);
            mIsRequest = false;
            mIsFinish = false;
            mSyncDitchID = false;
        }
        
        public override void StateUpdate()
        {
            if (!mSyncDitchID)
            {
                if (Singleton<SdkHelper>.Instance.GetDitchID() != null)
                {
                    mSyncDitchID = true;
                    GameConfig.SetClientConfig(GameConstant.DitchIDKey, Singleton<SdkHelper>.Instance.GetDitchID());
                }
                // Returns even on the frame the id arrives, so the request goes out on the next
                // frame at the earliest.
                return;
            }
            
            if (!mIsRequest)
            {
                mIsRequest = true;
                
                string channel = GameConfig.GetClientConfig(GameConstant.DitchIDKey, string.Empty);
                string url = GameConfig.GetRootUrl();
                // An empty channel or root URL fails at once through the same message box as a
                // network error; mIsRequest stays true, so only the OK button retries.
                if (channel == string.Empty || url == string.Empty)
                {
                    Debug.LogError("GetServerInfo Error: DitchID Or RootUrl is Null!");
                    OnHttpGetFail("DitchID Or RootUrl is Null");
                    return;
                }
                
                string channelSign = "channel=" + channel;
                string timeSign = "time=" + GameTool.GetTimeStamp();
                string iosVersionSign = "ios_version=" + GameConfig.GetClientConfig("AppVersion", string.Empty);
                // The ticket is the MD5 of channel=X&time=T followed directly by the secret key,
                // with no separator; e.g. channel=7&time=100 with key K hashes
                // "channel=7&time=100K".
                string ticketSign = "ticket=" + GameTool.GetMD5(String.Format("{0}&{1}{2}", channelSign, timeSign, GameTool.HttpSecretkey));
                string reqUrl = string.Format("{0}?{1}&{2}&{3}", url, channelSign, timeSign, ticketSign);
                Debug.LogFormat("Root Url: {0}", reqUrl);
                HttpRequest.CreateGetRequest(reqUrl, OnHttpGetSuccess, OnHttpGetFail);
            }

            if (mIsFinish)
            {
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.CheckResVersion);
            }
        }
        
        public override void StateQuit()
        {            
            Singleton<InitModule>.Instance.GInitView.CloseView();
        }
        
        public void OnHttpGetSuccess(byte[] data)
        {            
            Dictionary<string, string> infoCfg = new Dictionary<string, string>();           
            if (JsonConverter.ParseJson(data, ref infoCfg) == false)
            {
                Debug.LogError("GetServerInfoState: Parse ServerConfig Error!");
                OnHttpGetFail("Parse Error");
                return;
            }

            string status;
            // Only a reply whose info is "1" is accepted; the old server config is then cleared
            // and every pair, info included, is copied in.
            if (infoCfg.TryGetValue("info", out status) && status == "1")
            {
                GameConfig.ClearServerConfig();
                foreach (var it in infoCfg)
                {
                    GameConfig.AddServerConfig(it.Key, it.Value);
                }
                
                Singleton<InitModule>.Instance.GInitLoadingView.SetLoadingMode(InitLoadingView.LoadingMode.Normal);
                mIsFinish = true;
            }
            else
            {
                OnHttpGetFail("Info Error");
            }
        }
        
        public void OnHttpGetFail(string err)
        {
            InitMsgBoxView view = Singleton<InitModule>.Instance.ShowMsgBox();
            view.SetTitle(GameConstant.LoadingWords[2]);
            view.SetContent(GameConstant.LoadingWords[3]);
            // ChangeState to this same id calls StateQuit and then StateEnter on this instance,
            // which resets all three flags and so repeats the channel-id wait and the request.
            view.SetOkCallBack((x, y) =>
            {
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetServerInfo);
                view.CloseView();
            }
            );
        }
    }
}
