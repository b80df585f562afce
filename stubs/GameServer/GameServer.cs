// Stand-in for the game's servers: the API, the platform (news, help, ticker) and the asset CDN on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Ixvorio.GProject.Client.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public class GameServer
    {
        private static readonly HashSet<string> Open = new HashSet<string> { "RegisterDevice", "BindDevice", "LoginChallenge", "Login", "GetProto", "GetTicker", "GetHelp", "GetNews", "Payment" };

        public readonly Dictionary<string, bool> Flags = new Dictionary<string, bool> { ["maint"] = false, ["upgrade"] = false, ["ringo"] = false };
        /// <summary>The lowest client version that the init data allows; GetInitMaster answers "upgrade" below it.</summary>
        public string RequiredVersion = "1.0.0";
        public string MarketUrl = "market://details?id=gproj";
        /// <summary>Serial codes EnterCode accepts: code → event_serial_master id.</summary>
        public readonly Dictionary<long, long> Codes = new Dictionary<long, long> { [12345678] = 1 };
        /// <summary>Keywords AddKeyWordItem accepts: key_word_item_master_id → word.</summary>
        public readonly Dictionary<long, string> Keywords = new Dictionary<long, string> { [1] = "GODZILLA" };
        public readonly Masters Masters;
        public readonly ServerState State;
        private readonly Api api;
        private HttpListener listener;
        private int port;

        public GameServer(int port = 0, string mastersDir = null)
        {
            this.port = port;
            Masters = new Masters(mastersDir ?? Path.Combine(AppContext.BaseDirectory, "masters"));
            State = new ServerState(Masters);
            api = new Api(this);
        }

        public string BaseUrl => "http://127.0.0.1:" + port;

        public void Start()
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        private async Task Loop()
        {
            var l = listener;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var res = ctx.Response;
            try
            {
                var path = ctx.Request.Url.AbsolutePath.Trim('/');
                if (path.StartsWith("Contents/") && path.EndsWith(".unity3d"))
                {
                    // Contents/{version}/{type}/{dlcId}_android.unity3d: only the bundles that download_list_2_master lists.
                    var p = path.Split('/');
                    bool listed = p.Length == 4 && System.Linq.Enumerable.Any(Masters.Get<Ixvorio.GProject.Client.Models.DownloadList2Master>("download_list_2_master"),
                        d => p[1] == "" + d.DlcVersion && p[2] == d.FileType && p[3] == d.DlcId + "_android.unity3d");
                    // Every listed bundle gets the same few fixed bytes, the UnityFS signature and
                    // a word, where a real asset CDN would send that bundle's own data.
                    Write(res, listed ? 200 : 404, "application/octet-stream", Encoding.ASCII.GetBytes(listed ? "UnityFS\0blank" : ""));
                    return;
                }
                var name = path.Substring(path.LastIndexOf('/') + 1);
                string text;
                using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
                var body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                var result = Call(name, body);
                if (result is byte[] bytes) Write(res, 200, "application/octet-stream", bytes);
                else Write(res, 200, "application/json", Encoding.UTF8.GetBytes(result == null ? "{}" : JsonConvert.SerializeObject(result)));
            }
            catch (Exception e)
            {
                var err = (e as TargetInvocationException)?.InnerException ?? e;
                var error = new ErrorResult { ErrorMessage = err.Message, ErrorCode = (err as ApiException)?.Code ?? 500 };
                try { Write(res, 400, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(error))); }
                catch (Exception) { }
            }
        }

        /// <summary>Answers one API call by the method's name; throws ApiException for a refusal.</summary>
        public object Call(string name, JObject body)
        {
            if (name == "GetInitMaster") return InitMaster((string)body["version"]);
            var method = typeof(Api).GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (method == null || method.DeclaringType != typeof(Api)) throw new ApiException("Unknown method " + name + ".", 404);
            lock (State)
            {
                var player = State.BySession((string)body["SessionKey"]);
                if (player == null && !Open.Contains(name)) throw new ApiException("Session expired.", 401);
                return method.Invoke(api, new object[] { new Call(body, player) });
            }
        }

        /// <summary>The init flags for the client's version: a client that sends none, or one below RequiredVersion, gets "upgrade".</summary>
        private object InitMaster(string version)
        {
            var flags = new Dictionary<string, bool>(Flags);
            if (!Version.TryParse(version, out var v) || v < Version.Parse(RequiredVersion)) flags["upgrade"] = true;
            return new { Flags = flags, MarketUrl };
        }

        private static void Write(HttpListenerResponse res, int status, string type, byte[] bytes)
        {
            res.StatusCode = status;
            res.ContentType = type;
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }
    }
}
