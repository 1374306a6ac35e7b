/*
 * Sends the game server's requests in packs: AddReqeustQueueData queues a DTO with a handler that
 * deserializes the answer into a form, and StartReqeustQueuePack runs the queued requests in order
 * as a coroutine on a persistent runner object. Each request's URL is the selected environment's
 * base from settings.json, optionally rebased onto the host set by SetHost, followed by the API's
 * label. GET sends the DTO as a query string and POST as a JSON body. A server errorCode, a
 * transport error or a non-object answer stops the pack, shows a system dialog and calls onError;
 * otherwise every handler runs and then onComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace Galmeza
{
    /// <summary>
    /// The game server's client. Each BuildEnvironment's base URL and WebUrl come from
    /// Settings/settings.json; a pack's requests run one after the other on a hidden runner object.
    /// </summary>
    public static class Api
    {
        public class Runner : MonoBehaviour
        {
        }

        internal class Settings
        {
            /// <summary>
            /// Base URLs keyed by an environment's label; CreateWebRequest looks up
            /// InitApiServerName here.
            /// </summary>
            public Dictionary<string, string> servers;
            public string webUrl;
            public string appVersion;
            public string resourceType;
            public string resourceVersion;
        }

        /// <summary>
        /// Null until Current is first read.
        /// </summary>
        static Settings settings;
        /// <summary>
        /// Null or empty means Rebase leaves URLs as the settings file gives them.
        /// </summary>
        static string host;
        static Runner runner;

        /// <summary>Settings/settings.json, read once.</summary>
        internal static Settings Current
        {
            // Read and parsed on first use; if reading or parsing throws, nothing is cached and
            // the next read tries again.
            get { return settings ?? (settings = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Settings", "settings.json")))); }
        }

        /// <summary>
        /// The selected environment, kept in a file beside PlayerPrefs so that the Debug screen's account
        /// reset and data delete, which empty PlayerPrefs, keep the choice.
        /// </summary>
        static BuildEnvironment Server
        {
            get
            {
                int index;
                // A missing file or text that is not an integer falls back to LocalNetwork.
                return File.Exists(ServerIndexFile) && int.TryParse(File.ReadAllText(ServerIndexFile), out index) ? (BuildEnvironment)index : BuildEnvironment.LocalNetwork;
            }
        }

        static string ServerIndexFile
        {
            get { return Path.Combine(Application.persistentDataPath, "server_index"); }
        }

        public static string InitApiServerName
        {
            get { return LabelAttribute.GetLabel(Server); }
        }

        public static string WebUrl
        {
            get { return Rebase(Current.webUrl); }
        }

        public static void SetServerIndex(int index)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(ServerIndexFile, index.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Points every environment and WebUrl at baseUrl (e.g. "http://127.0.0.1:5000/"), keeping
        /// each URL's path; null goes back to the settings file.
        /// </summary>
        public static void SetHost(string baseUrl)
        {
            host = baseUrl;
        }

        static string Rebase(string url)
        {
            // Keeps the settings URL's path and query but takes the scheme, host and port from
            // host; a path in host itself is replaced, since PathAndQuery starts with "/".
            return string.IsNullOrEmpty(host) ? url : new Uri(new Uri(host), new Uri(url).PathAndQuery).ToString();
        }

        public static RequestQueuePack CreateReqeustQueuePack(Action onComplete, Action onError = null)
        {
            // Only creates the pack; nothing is sent until StartReqeustQueuePack.
            return new RequestQueuePack(onComplete, onError);
        }

        public static void AddReqeustQueueData<TForm>(RequestQueuePack pack, BaseRequestDto dto, Action<TForm> callback)
        {
            // The handler runs only when the pack reaches this request, and deserializes the whole
            // answer text into TForm; the callback may be null.
            pack.requests.Add(new KeyValuePair<BaseRequestDto, Action<string>>(dto, (text) =>
            {
                TForm form = JsonConvert.DeserializeObject<TForm>(text);
                if (callback != null)
                {
                    callback(form);
                }
            }));
        }

        public static void StartReqeustQueuePack(RequestQueuePack pack)
        {
            // Created once and kept across scene loads so a pack's coroutine is not stopped by a
            // scene change; Unity's == also recreates the runner if it has been destroyed. Several
            // packs can run on it at the same time.
            if (runner == null)
            {
                GameObject go = new GameObject("ApiRunner");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            runner.StartCoroutine(RunPack(pack));
        }

        static IEnumerator RunPack(RequestQueuePack pack)
        {
            // Each pack raises the connect count once and lowers it exactly once: on failure, on a
            // throwing handler, or after the last request.
            ProgressManager.IncConnectCount();
            foreach (var request in pack.requests)
            {
                UnityWebRequest www = CreateWebRequest(request.Key);
                // Requests go one after another; the next one is sent only after the previous
                // answer has been handled.
                yield return www.SendWebRequest();
                // The text is read before Dispose, which also releases the download handler.
                string text = www.downloadHandler.text;
                EError error;
                string message;
                bool failed = ReadError(www, text, out error, out message);
                www.Dispose();
                if (failed)
                {
                    ProgressManager.DecConnectCount();
                    Debug.Log("Api " + LabelAttribute.GetLabel(request.Key.ApiId) + ": " + error + " " + message);
                    SystemDialog.OpenDialogOneButton(error.ToString(), message, () => { SystemDialog.CloseDialog(); }, 0.0f);
                    if (pack.onError != null)
                    {
                        pack.onError();
                    }
                    // Later requests are never sent and onComplete is not called.
                    yield break;
                }
                try
                {
                    request.Value(text);
                }
                catch
                {
                    // a failing handler ends the pack; the connect count still goes down
                    ProgressManager.DecConnectCount();
                    throw;
                }
            }
            ProgressManager.DecConnectCount();
            if (pack.onComplete != null)
            {
                pack.onComplete();
            }
        }

        /// <summary>GET sends the DTO's fields as the query string, POST as a JSON body.</summary>
        static UnityWebRequest CreateWebRequest(BaseRequestDto dto)
        {
            // Throws if servers has no entry for the selected environment's label.
            string url = Rebase(Current.servers[InitApiServerName]) + LabelAttribute.GetLabel(dto.ApiId);
            JObject fields = JObject.FromObject(dto);
            UnityWebRequest www;
            if (RequestMethodAttribute.GetMethod(dto.ApiId) == RequestMethod.Get)
            {
                var query = new StringBuilder();
                foreach (JProperty p in fields.Properties())
                {
                    // Null fields are left out of the query; e.g. {id: 3, flag: true, name: null}
                    // gives "?id=3&flag=true".
                    if (p.Value.Type != JTokenType.Null)
                    {
                        // Booleans are written in lowercase, where Convert.ToString would give
                        // "True"; other scalars use the invariant culture, so 1.5 stays "1.5", and
                        // objects or arrays become compact JSON.
                        string value = p.Value.Type == JTokenType.Boolean ? ((bool)p.Value ? "true" : "false")
                            : p.Value is JValue ? Convert.ToString(((JValue)p.Value).Value, CultureInfo.InvariantCulture) : p.Value.ToString(Formatting.None);
                        query.Append(query.Length == 0 ? "?" : "&").Append(Uri.EscapeDataString(p.Name)).Append('=').Append(Uri.EscapeDataString(value));
                    }
                }
                www = new UnityWebRequest(url + query, "GET");
            }
            else
            {
                www = new UnityWebRequest(url, "POST");
                // The POST body is the whole DTO as compact JSON, nulls included.
                www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(fields.ToString(Formatting.None)));
                www.SetRequestHeader("Content-Type", "application/json");
            }
            www.downloadHandler = new DownloadHandlerBuffer();
            return www;
        }

        /// <summary>
        /// A nonzero "errorCode" is the server's error; a failed connection or an answer that is
        /// not a JSON object is WWWError.
        /// </summary>
        static bool ReadError(UnityWebRequest www, string text, out EError error, out string message)
        {
            JObject answer = null;
            try
            {
                // Empty or malformed text throws a JsonException, which leaves answer null; valid
                // JSON that is not an object also gives null.
                answer = JToken.Parse(text ?? string.Empty) as JObject;
            }
            catch (JsonException)
            {
            }
            JToken code = answer == null ? null : answer["errorCode"];
            // A nonzero integer code counts as a server error even when the HTTP status also
            // failed; a zero, missing or non-integer code falls through to the transport checks.
            if (code != null && code.Type == JTokenType.Integer && (int)code != 0)
            {
                error = (EError)(int)code;
                message = (string)answer["errorMessage"] ?? string.Empty;
                return true;
            }
            error = EError.WWWError;
            message = string.IsNullOrEmpty(www.error) ? "通信に失敗しました" : www.error;
            // A 200 answer with {"errorCode":0} returns false; a failed connection, an HTTP error
            // status or a non-object answer returns true with WWWError.
            return www.isNetworkError || www.isHttpError || answer == null;
        }
    }
}
