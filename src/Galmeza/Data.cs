/*
 * Each value is stored under the Key's enum name, and every Save or DeleteAll writes PlayerPrefs
 * to disk at once.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Galmeza
{
    /// <summary>
    /// The local store: each Key holds one value as JSON in PlayerPrefs.
    /// </summary>
    public static class Data
    {
        public enum Key
        {
            MASTER_VERSION,
            RESOURCE_VERSION,
            RESTART_STATE,
            UID,
            UUID,
            MASTER_DATA,
            CONFIG,
            PUSH_NOTIFICATION,
            SAVING_MODE
        }

        public static void Save<T>(Key key, T value)
        {
            PlayerPrefs.SetString(key.ToString(), JsonConvert.SerializeObject(value));
            PlayerPrefs.Save();
        }

        public static T Load<T>(Key key, T defaultValue)
        {
            // A missing key gives defaultValue. A stored string that fails to parse as T also
            // gives it, through the catch below.
            if (!PlayerPrefs.HasKey(key.ToString()))
            {
                return defaultValue;
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key.ToString(), string.Empty));
            }
            catch (JsonException)
            {
                return defaultValue;
            }
        }

        public static void DeleteAll()
        {
            // Clears every PlayerPrefs key, not only those named in Key.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
    }
}
