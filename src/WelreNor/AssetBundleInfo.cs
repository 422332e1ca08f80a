using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// One asset bundle file: its asynchronous load and its unload.
    /// </summary>
    [DoNotToLua]
    public class AssetBundleInfo
    {
        private readonly string mBundlePath;

        private AssetBundleCreateRequest mRequest = null;

        public AssetBundleInfo(string path)
        {
            mBundlePath = path;
        }

        public AssetBundle Bundle { get; private set; }

        public AsyncOperation LoadAssetBundleAsync()
        {
            mRequest = AssetBundle.LoadFromFileAsync(mBundlePath);
            return mRequest;
        }

        public void OnAssetBundleLoaded()
        {
            if (mRequest != null)
            {
                Bundle = mRequest.assetBundle;
                mRequest = null;
            }
        }

        /// <summary>
        /// False while the bundle is still loading; else unloads it and answers true.
        /// </summary>
        public bool TryUnload()
        {
            if (mRequest != null && !mRequest.isDone)
            {
                return false;
            }
            OnAssetBundleLoaded();
            if (Bundle != null)
            {
                Bundle.Unload(true);
                Bundle = null;
            }
            return true;
        }
    }
}
