/*
 * Wraps an asynchronous asset bundle load as an asset task of type 1. Starting it begins the load
 * on the bundle info, updating reports whether the load is done, ending tells the bundle info it
 * has loaded, and resetting drops both references.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class LoadBundleTask : AssetTask
    {
        private AssetBundleInfo mBundleInfo = null;
        
        private AsyncOperation mAsyncOperate = null;
        
        public LoadBundleTask(AssetBundleInfo bundleInfo)
        {
            mBundleInfo = bundleInfo;
        }
        
        protected override bool OnStart()
        {            
            mAsyncOperate = mBundleInfo.LoadAssetBundleAsync();
            return true;
        }
        
        protected override bool OnUpdate()
        {
            if (mAsyncOperate != null)
            {
                return mAsyncOperate.isDone;
            }
            // A null operation from LoadAssetBundleAsync counts as done right away.
            return true;
        }
        
        protected override void OnEnd()
        {
            mBundleInfo.OnAssetBundleLoaded();
        }
        
        protected override void OnReset()
        {
            mAsyncOperate = null;
            mBundleInfo = null;
        }

        public override int TaskType
        {
            get
            {
                return 1;
            }
        }
    }
}
