// Stand-in for the game's server: an HttpListener on 127.0.0.1 that answers ApiID's paths with JSON,
// computed from data.json and the state it keeps while it runs. Each area adds its routes in its own
// partial file (<Area>Routes.cs) as [Route("path")] JToken Name(JObject request) methods.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RouteAttribute : Attribute
    {
        public readonly string Path;

        public RouteAttribute(string path)
        {
            Path = path;
        }
    }

    public partial class Server
    {
        /// <summary>data.json as loaded, changed in memory by the routes while the server runs.</summary>
        public JObject State;
        /// <summary>The state as the server started: the starting player each new account begins as (noauth/user_create).</summary>
        JObject start;
        int lastUid;
        /// <summary>Writes one line a request to the console.</summary>
        public bool Log;

        readonly Dictionary<string, MethodInfo> routes = new Dictionary<string, MethodInfo>();
        HttpListener listener;
        Thread thread;
        int port;

        public Server(string dataFile)
        {
            State = JObject.Parse(File.ReadAllText(dataFile));
            foreach (MethodInfo m in typeof(Server).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                RouteAttribute route = m.GetCustomAttribute<RouteAttribute>();
                if (route != null)
                {
                    routes[route.Path] = m;
                }
            }
        }

        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + port + "/"; }
        }

        /// <summary>Starts listening; port 0 takes a free one. Returns the port.</summary>
        public int Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            this.port = port;
            start = (JObject)State.DeepClone();
            lastUid = (int)Player["uid"];
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true };
            thread.Start(listener);
            return port;
        }

        public void Stop()
        {
            listener?.Close();
            thread?.Join(1000);
            listener = null;
        }

        protected JToken Error(int code, string message)
        {
            return new JObject { ["errorCode"] = code, ["errorMessage"] = message };
        }

        // Helpers the area files share.

        JObject Player { get { return (JObject)State["player"]; } }

        /// <summary>The row of the master table whose key holds value.</summary>
        JObject MasterRow(string table, string key, JToken value)
        {
            return State["master"][table].Cast<JObject>().FirstOrDefault(row => JToken.DeepEquals(row[key], value));
        }

        /// <summary>A row is open when its startTime has come and its endTime (if any) has not.</summary>
        static bool IsOpenNow(JToken row)
        {
            DateTime now = DateTime.Now;
            string start = (string)row["startTime"];
            string end = (string)row["endTime"];
            return (string.IsNullOrEmpty(start) || DateTime.Parse(start, CultureInfo.InvariantCulture) <= now)
                && (string.IsNullOrEmpty(end) || now < DateTime.Parse(end, CultureInfo.InvariantCulture));
        }

        /// <summary>How many gems, paid gems or items (type, id) the player has.</summary>
        int Owned(string type, long id)
        {
            switch (type)
            {
                case "GEM": return (int)Player["gemQuantity"];
                case "PGEM": return (int)Player["payGemQuantity"];
                case "ITEM": return (int?)PlayerItem(id, false)?["quantity"] ?? 0;
                default: return 0;
            }
        }

        /// <summary>Adds (or with a negative count takes) gems, paid gems, items, cards or legendia.</summary>
        void Give(string type, long id, int count)
        {
            switch (type)
            {
                case "GEM":
                    // Free gems are spent first; paid ones only when the free ones run out.
                    int free = (int)Player["gemQuantity"] - (int)Player["payGemQuantity"];
                    if (count < 0 && -count > free)
                    {
                        Player["payGemQuantity"] = (int)Player["payGemQuantity"] + count + free;
                    }
                    Player["gemQuantity"] = (int)Player["gemQuantity"] + count;
                    break;
                case "PGEM":
                    Player["payGemQuantity"] = (int)Player["payGemQuantity"] + count;
                    Player["gemQuantity"] = (int)Player["gemQuantity"] + count;
                    break;
                case "ITEM":
                    JObject item = PlayerItem(id, true);
                    item["quantity"] = (int)item["quantity"] + count;
                    break;
                case "CARD":
                    for (int i = 0; i < count; ++i)
                    {
                        AddCard(id);
                    }
                    break;
                case "LGD":
                    AddLegendia(id);
                    break;
            }
        }

        JObject PlayerItem(long iid, bool create)
        {
            JArray items = (JArray)Player["items"];
            JObject item = items.Cast<JObject>().FirstOrDefault(i => (long)i["iid"] == iid);
            if (item == null && create)
            {
                item = new JObject { ["iid"] = iid, ["quantity"] = 0 };
                items.Add(item);
            }
            return item;
        }

        void Loop(object l)
        {
            var listener = (HttpListener)l;
            while (listener.IsListening)
            {
                try
                {
                    Handle(listener.GetContext());
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException || e is IOException)
                {
                }
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerRequest req = context.Request;
            string path = req.Url.AbsolutePath.Trim('/');
            int status = 200;
            JToken answer;
            MethodInfo route;
            if (!routes.TryGetValue(path, out route))
            {
                status = 404;
                answer = Error(404, "no such path: " + path);
            }
            else
            {
                try
                {
                    JObject request = ReadRequest(req);
                    lock (State)
                    {
                        answer = (JToken)route.Invoke(this, new object[] { request });
                    }
                }
                catch (Exception e)
                {
                    Exception inner = e.InnerException ?? e;
                    status = 500;
                    answer = Error(500, inner.GetType().Name + ": " + inner.Message);
                }
            }
            if (Log) Console.WriteLine(req.HttpMethod + " /" + path + " " + status);
            byte[] bytes = Encoding.UTF8.GetBytes((answer ?? new JObject()).ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The query parameters (GET) or the JSON body (POST) as one object.</summary>
        static JObject ReadRequest(HttpListenerRequest req)
        {
            var request = new JObject();
            foreach (string key in req.QueryString.AllKeys)
            {
                if (key != null)
                {
                    request[key] = req.QueryString[key];
                }
            }
            string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
            if (body.Trim().Length > 0)
            {
                request.Merge(JObject.Parse(body));
            }
            return request;
        }

        [Route("init/connection")]
        JToken InitConnection(JObject request)
        {
            return new JObject { ["masterVersion"] = State["masterVersion"] };
        }

        /// <summary>Every master table; "{base}" in a text becomes this server's base URL, so page URLs follow its port.</summary>
        [Route("master")]
        JToken Master(JObject request)
        {
            JToken master = State["master"].DeepClone();
            ReplaceBase(master);
            return new JObject { ["masterVersion"] = State["masterVersion"], ["master"] = master };
        }

        protected void ReplaceBase(JToken token)
        {
            foreach (JValue v in token.SelectTokens("..*").OfType<JValue>())
            {
                if (v.Value is string) v.Value = ((string)v.Value).Replace("{base}", BaseUrl);
            }
        }

        JObject ServerDataState
        {
            get { return (JObject)(State["serverData"] ?? (State["serverData"] = new JObject())); }
        }

        [Route("player/load")]
        JToken PlayerLoad(JObject request)
        {
            return new JObject { ["serverData"] = ServerDataState.DeepClone() };
        }

        [Route("player/save")]
        JToken PlayerSave(JObject request)
        {
            string key = (string)request["key"];
            if (string.IsNullOrEmpty(key))
            {
                return Error(400, "key is missing");
            }
            ServerDataState[key] = request["value"]?.DeepClone();
            return new JObject { ["serverData"] = new JObject { [key] = ServerDataState[key].DeepClone() } };
        }
    }
}
