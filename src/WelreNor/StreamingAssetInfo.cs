/*
 * Loads one file from the streaming assets folder with WWW in a coroutine and tracks whether it is
 * unloaded, loading or loaded, along with a reference count. Callers start the load, poll
 * IsLoaded, then read the text or texture. TryUnload frees the WWW only while no references are
 * held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class StreamingAssetInfo
    {
        [DoNotToLua]
        public enum AssetState
        {
            Unload = 0,
            Loading = 1,
            Loaded = 2
        }
        
        /// <summary>
        /// Kept after loading as the source for GetText and GetTexture2D; it is disposed and set to
        /// null on unload.
        /// </summary>
        private WWW mWWW = null;
        
        private int mRefCount = 0;
        
        public StreamingAssetInfo(string path)
        {
            AssetPath = path;
            State = AssetState.Unload;
        }
        
        public string AssetPath { get; private set; }
        
        
        public AssetState State { get; private set; }
        
        
        public void LoadAssetAsync()
        {
            // Only an unloaded asset starts a coroutine, so repeated calls while it is loading or
            // loaded do nothing.
            if (State == AssetState.Unload)
            {
                State = AssetState.Loading;
                AppInterface.StartCoroutine.Invoke(_LoadAssetAsync());
            }
        }
        
        
        private IEnumerator _LoadAssetAsync()
        {
            string path = Path.Combine(Application.streamingAssetsPath, AssetPath);
            if (Path.IsPathRooted(path))
            {
                path = "file://" + path;
            }
            mWWW = new WWW(path);                                
            yield return mWWW;            
            try 
            {
                if (mWWW.isDone)
                {
                    State = AssetState.Loaded;
                    // A finished load with an error is briefly marked Loaded and then unloaded, so
                    // callers see Unload and may call LoadAssetAsync again.
                    if (!string.IsNullOrEmpty(mWWW.error))
                    {
                        _Unload();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("StreamingAssetInfo._LoadAssetAsync(): " + e.ToString());                
                mWWW.Dispose();
                mWWW = null;
            }
        }

        
        public bool TryUnload()
        {
            // While references are held nothing is freed, yet true is still returned, as it is on
            // both paths.
            if (mRefCount > 0)
            {
                return true;
            }
            _Unload();
            return true;
        }
        
        private void _Unload()
        {
            if (mWWW != null)
            {
                mWWW.Dispose();
                mWWW = null;
            }
            State = AssetState.Unload;
        }
        
        
        public void AddRef()
        {
            mRefCount ++;
        }
        
        
        public void DelRef()
        {
            mRefCount --;
        }

        public bool IsLoaded()
        {
            return State == AssetState.Loaded;
        }
        
        public bool IsUnloaded()
        {
            return State == AssetState.Unload;
        }

        public Texture2D GetTexture2D()
        {
            if (IsLoaded() && mWWW != null)
                return mWWW.texture;
            return null;
        }


        public string GetText()
        {
            if (IsLoaded() && mWWW != null)
                return mWWW.text;
            return null;            
        }
    }
}
