using System;
using System.Collections;
using UnityEngine;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public static class HttpRequest
    {
        /// <summary>
        /// Sends a GET on a coroutine; the callback runs on the frame loop when the reply is in.
        /// </summary>
        public static void CreateGetRequest(string url, Action<byte[]> onSuccess, Action<string> onFail)
        {
            AppInterface.StartCoroutine.Invoke(GetRequest(url, onSuccess, onFail));
        }

        private static IEnumerator GetRequest(string url, Action<byte[]> onSuccess, Action<string> onFail)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                onSuccess(www.bytes);
            }
            else
            {
                Debug.LogError("HttpRequest " + url + ": " + www.error);
                onFail(www.error);
            }
            www.Dispose();
        }
    }
}
