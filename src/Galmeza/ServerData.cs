using System;
using Newtonsoft.Json.Linq;

namespace Galmeza
{
    /// <summary>
    /// The player's key/values kept on the server (tutorial flags, seen gacha, birthday, ...).
    /// Load fills them at start; RequestAddData stores a value here at once and sends it.
    /// </summary>
    public static class ServerData
    {
        public class LoadDto : BaseRequestDto
        {
            public override ApiID ApiId { get { return ApiID.PlayerLoad; } }
        }

        public class SaveDto : BaseRequestDto
        {
            public override ApiID ApiId { get { return ApiID.PlayerSave; } }
            public string key;
            public JToken value;
        }

        public class ServerDataForm
        {
            public JObject serverData;
        }

        static JObject values = new JObject();

        public static void Load(RequestQueuePack pack)
        {
            Api.AddReqeustQueueData<ServerDataForm>(pack, new LoadDto(), (form) =>
            {
                values = form.serverData ?? new JObject();
            });
        }

        /// <summary>The value under key as T, or defaultValue when there is none of that type.</summary>
        public static T Get<T>(string key, T defaultValue)
        {
            JToken token = values[key];
            if (token == null || token.Type == JTokenType.Null)
            {
                return defaultValue;
            }
            try
            {
                return token.ToObject<T>();
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is Newtonsoft.Json.JsonException)
            {
                return defaultValue;
            }
        }

        /// <summary>Stores value under key and sends it; callback runs once the server has it.</summary>
        public static void RequestAddData<T>(string key, T value, Action callback = null)
        {
            JToken token = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            values[key] = token;
            RequestQueuePack pack = Api.CreateReqeustQueuePack(callback);
            Api.AddReqeustQueueData<ServerDataForm>(pack, new SaveDto { key = key, value = token }, null);
            Api.StartReqeustQueuePack(pack);
        }

        /// <summary>Adds the sending of value under key to pack; it is stored here once the server has it.</summary>
        public static void RequestAddData(RequestQueuePack pack, string key, JToken value)
        {
            Api.AddReqeustQueueData<ServerDataForm>(pack, new SaveDto { key = key, value = value }, (form) => values[key] = form.serverData[key]);
        }
    }
}
