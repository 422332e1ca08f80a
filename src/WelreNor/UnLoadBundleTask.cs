/*
 * Asset task of type 2 that unloads a bundle. It does nothing on start, uses the bundle info's
 * TryUnload result as its done flag on each update, and drops the reference on reset.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{    
    [DoNotToLua]
    public class UnLoadBundleTask : AssetTask
    {
        private AssetBundleInfo mBundleInfo = null;
        
        public UnLoadBundleTask(AssetBundleInfo bundleInfo)
        {
            mBundleInfo = bundleInfo;
        }
        
        protected override bool OnStart()
        {
            return true;
        }
        
        protected override bool OnUpdate()
        {
            return mBundleInfo.TryUnload();
        }
        
        protected override void OnEnd()
        {
        }
        
        protected override void OnReset()
        {
            mBundleInfo = null;
        }

        public override int TaskType
        {
            get
            {
                return 2;
            }
        }
    }
}
