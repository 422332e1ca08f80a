/*
 * Merges a UTF-8 JSON object of string values into a caller's dictionary.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public static class JsonConverter
    {
        /// <summary>
        /// Fills dict from a flat JSON object; false when the data is not one.
        /// </summary>
        public static bool ParseJson(byte[] data, ref Dictionary<string, string> dict)
        {
            try
            {
                Dictionary<string, string> parsed = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(data));
                // The JSON text null deserializes to null and counts as a failure.
                if (parsed == null)
                {
                    return false;
                }
                foreach (var it in parsed)
                {
                    // Existing keys are overwritten and other keys are kept. Nothing is written
                    // unless the whole parse succeeded.
                    dict[it.Key] = it.Value;
                }
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }
    }
}
