// Stand-in for the Unity engine's WWW, Texture2D, AssetBundle and PlayerPrefs. WWW reads file:// URLs
// from the disk and http:// URLs with HttpClient, in the background; an AssetBundle holds its file's
// bytes; PlayerPrefs are kept in a JSON file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient();

        private readonly Task<byte[]> mTask;

        public WWW(string url)
        {
            mTask = Task.Run(() => Fetch(url));
        }

        private static async Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://"))
            {
                return await File.ReadAllBytesAsync(new Uri(url).LocalPath);
            }
            using (HttpResponseMessage response = await sClient.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        public bool isDone
        {
            get { return mTask.IsCompleted; }
        }

        public string error
        {
            get { return mTask.IsFaulted ? mTask.Exception.InnerException.Message : null; }
        }

        public byte[] bytes
        {
            get { return mTask.IsCompletedSuccessfully ? mTask.Result : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture
        {
            // The bytes are wrapped as they are here, unlike Unity, where this property decodes
            // PNG or JPG data into a texture.
            get { return new Texture2D(bytes); }
        }

        /// <summary>
        /// An empty body in this stub; in Unity, Dispose aborts the download and frees its
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Texture2D
    {
        private readonly byte[] mData;

        public Texture2D(byte[] data)
        {
            mData = data;
        }
    }

    public class AssetBundle
    {
        /// <summary>The bundle file's contents; null once unloaded.</summary>
        public byte[] bytes { get; private set; }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest(Task.Run(() => new AssetBundle { bytes = File.ReadAllBytes(path) }));
        }

        /// <summary>
        /// The argument is ignored here and only the bytes are dropped; in Unity, true also
        /// destroys the objects already loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            bytes = null;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly Task<AssetBundle> mTask;

        internal AssetBundleCreateRequest(Task<AssetBundle> task) : base(task)
        {
            mTask = task;
        }

        public AssetBundle assetBundle
        {
            get { return mTask.IsCompletedSuccessfully ? mTask.Result : null; }
        }
    }

    public static class PlayerPrefs
    {
        private static string sFile = null;

        private static Dictionary<string, string> sValues = null;

        private static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != sFile)
                {
                    sFile = file;
                    sValues = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return sValues;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int result;
            return Values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// The file is written only here; Unity also writes PlayerPrefs to disk when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Dictionary<string, string> values = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            File.WriteAllText(sFile, JsonSerializer.Serialize(values));
        }
    }
}
