/*
 * Wraps Newtonsoft.Json deserialization so that null or empty text returns default(T) without
 * calling JsonConvert.
 */
using Newtonsoft.Json;

namespace Galmeza
{
    public static class JsonUtility
    {
        /// <summary>null or empty text gives default(T).</summary>
        public static T DeserializeJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
