/*
 * Holds two string maps. The client config is parsed from StreamingAssets/ClientConfig.json on
 * first access and can be changed in memory by SetClientConfig. The server config is cleared and
 * filled key by key by its callers. Typed getters read the client string and fall back to their
 * default when the key is missing or does not parse, and the server map answers an empty string
 * for an unknown key.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// The client config, read once from StreamingAssets/ClientConfig.json, and the server config
    /// that GetServerInfoState fills from the server's reply.
    /// </summary>
    [DoNotToLua]
    public static class GameConfig
    {
        private static Dictionary<string, string> mClientConfig = null;

        private static Dictionary<string, string> mServerConfig = new Dictionary<string, string>();

        private static Dictionary<string, string> ClientConfig
        {
            get
            {
                if (mClientConfig == null)
                {
                    // The map is assigned before the file is read. The file is therefore read at
                    // most once, even if the read fails.
                    mClientConfig = new Dictionary<string, string>();
                    string path = Path.Combine(Application.streamingAssetsPath, "ClientConfig.json");
                    // ParseJson writes nothing on failure, so the map stays empty and every getter
                    // answers its default.
                    if (!JsonConverter.ParseJson(File.ReadAllBytes(path), ref mClientConfig))
                    {
                        Debug.LogError("GameConfig: Parse ClientConfig Error!");
                    }
                }
                return mClientConfig;
            }
        }

        public static string GetClientConfig(string key, string defaultValue)
        {
            string value;
            return ClientConfig.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetClientConfig(string key, string value)
        {
            ClientConfig[key] = value;
        }

        public static bool GetClientConfigBool(string key, bool defaultValue)
        {
            bool value;
            // bool.TryParse ignores case, so "True" and "true" both parse. "yes", "1" or a missing
            // key gives defaultValue.
            return bool.TryParse(GetClientConfig(key, string.Empty), out value) ? value : defaultValue;
        }

        public static int GetClientConfigInt(string key, int defaultValue)
        {
            int value;
            // For example, "30" gives 30, while "3.5" or a missing key gives defaultValue.
            return int.TryParse(GetClientConfig(key, string.Empty), out value) ? value : defaultValue;
        }

        public static string GetRootUrl()
        {
            return GetClientConfig("RootUrl", string.Empty);
        }

        public static void ClearServerConfig()
        {
            mServerConfig.Clear();
        }

        public static void AddServerConfig(string key, string value)
        {
            mServerConfig[key] = value;
        }

        public static string GetServerConfig(string key)
        {
            string value;
            // An unknown key and a key stored with an empty value both answer string.Empty.
            return mServerConfig.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
