/*
 * Runs one-time setup on a first launch before server info is fetched; on later launches it passes
 * straight to GetServerInfo.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class FirstEnterState : GameStateBase
    {
        public override void StateEnter()
        {
            Debug.Log("WelreNor FirstEnterState Enter!");

            if (!Singleton<AppDelegate>.Instance.IsFirstEnterGame())
            {
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetServerInfo);
            }else
            {
                Singleton<InitModule>.Instance.GInitLoadingView.SetLoadingPercent(0.0f);
                Singleton<InitModule>.Instance.GInitLoadingView.SetLoadingText(GameConstant.LoadingWords[7]);

                AppInterface.StartCoroutine.Invoke(StartInitDB());
            }            
        }
        
        public override void StateUpdate()
        {
        }
        
        public override void StateQuit()
        {
        }
        
        /// <summary>
        /// Spreads the reset over several frames, yielding one frame before each step: it zeroes
        /// the stored resource version, drops the asset path cache database, copies the client
        /// AppDate into UserRecord and only then changes state.
        /// </summary>
        private IEnumerator StartInitDB()
        {
            yield return null;
            Singleton<UserRecord>.Instance.SetInt("ResVersion", 0);
            yield return null;
            Singleton<AssetPathCache>.Instance.DropDB();
            yield return null;
            string cfgAppDate = GameConfig.GetClientConfig("AppDate", string.Empty);
            Singleton<UserRecord>.Instance.SetString("AppDate", cfgAppDate);
            yield return null;
            Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetServerInfo);
        }
    }
}
