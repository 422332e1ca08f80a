using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public static class GameTool
    {
        /// <summary>
        /// The key that signs server requests, from the client config.
        /// </summary>
        public static string HttpSecretkey
        {
            get { return GameConfig.GetClientConfig("HttpSecretkey", string.Empty); }
        }

        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public static long GetTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Lower-case hex MD5 of the text's UTF-8 bytes.
        /// </summary>
        public static string GetMD5(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        public static string GetDeviceID()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// url?k=v&amp;k=v, with the values escaped.
        /// </summary>
        public static string CalculateGetUrl(string url, Dictionary<string, string> reqParams)
        {
            List<string> pairs = new List<string>();
            foreach (var it in reqParams)
            {
                pairs.Add(it.Key + "=" + Uri.EscapeDataString(it.Value));
            }
            return url + "?" + string.Join("&", pairs);
        }
    }
}
