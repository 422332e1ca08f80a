/*
 * Gets and sets ints and strings by key through Unity's PlayerPrefs, so values such as ResVersion
 * outlast a restart; a key never set gives back the caller's default.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// Values kept across starts, in PlayerPrefs; each write is saved at once.
    /// </summary>
    [DoNotToLua]
    public class UserRecord
    {
        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }
    }
}
