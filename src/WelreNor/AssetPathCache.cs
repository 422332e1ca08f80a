using System.IO;
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class AssetPathCache
    {
        private const string DBFileName = "AssetPathCache.db";

        /// <summary>
        /// Deletes the cache's file, so asset paths are looked up afresh.
        /// </summary>
        public void DropDB()
        {
            string path = Path.Combine(Application.persistentDataPath, DBFileName);
            if (File.Exists(path))
            {
                File.Delete(path);
                Debug.Log("AssetPathCache dropped: " + path);
            }
        }
    }
}
