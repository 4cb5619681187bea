// Stand-in for the game's server: HTTP on 127.0.0.1, sessions, logins, the notice texts and the table files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	/// <summary>What the server remembers of one login: the run started by 1102 and what 1101 dropped since.</summary>
	public class Session
	{
		public string sid;
		public string RandomStr = "";
		public int mapid;
		public int playerid;
		public int kills;
		public int gold;
		public bool inRun;
		/// <summary>Table_Map id of the map the last run settled by 1103 cleared (a win with its bosses killed), else 0.</summary>
		public int cleared;
	}

	/// <summary>What the console server keeps between starts in its state file: the account, the phone tokens and a run not yet settled.</summary>
	public class State
	{
		public Account account;
		public Dictionary<string, string> phoneTokens;
		public Session run;
	}

	public partial class Server
	{
		public Account Account;
		public Tables Tables;
		/// <summary>The closed switch: every POST answers ret 100.</summary>
		public bool Closed { get; set; }
		/// <summary>Last SMS code sent to each phone (-1001).</summary>
		public Dictionary<string, string> SmsCodes = new Dictionary<string, string>();
		/// <summary>Login token of each phone (-1002).</summary>
		public Dictionary<string, string> PhoneTokens = new Dictionary<string, string>();
		public Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
		public int Port;
		public string DataDir;
		/// <summary>The file the state is kept in between starts (GAME_SERVER_STATE), or null to keep it in memory only.</summary>
		public string StatePath;
		string saved;

		HttpListener listener;
		Thread thread;
		Random rnd = new Random();
		static JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// dataDir: the folder with account.json and NEWS/ (default: the executable's folder). statePath: the state
		/// file, read when it exists (else the account is seeded from account.json) and written after each request.
		/// </summary>
		public Server(string dataDir = null, string statePath = null)
		{
			DataDir = dataDir ?? AppContext.BaseDirectory;
			StatePath = statePath;
			Tables = new Tables(Tables.FindResources());
			if (statePath != null && File.Exists(statePath))
			{
				State st = JsonSerializer.Deserialize<State>(File.ReadAllText(statePath), opts);
				Account = st.account;
				PhoneTokens = st.phoneTokens;
				if (st.run != null) Sessions[st.run.sid] = st.run;
			}
			else Account = JsonSerializer.Deserialize<Account>(File.ReadAllText(Path.Combine(DataDir, "account.json")), opts);
			if (Account.nextUID == 0) Account.nextUID = 1000;
			// One progress record per new-player task row.
			foreach (Row r in Tables.List(Tables.NewPlayerReward))
				if (!Account.tasks.Exists(k => k.ID == r.ID)) Account.tasks.Add(new TaskRec { ID = r.ID });
		}

		/// <summary>Listens on http://127.0.0.1:port/ (0 = a free port) and returns the port.</summary>
		public int Start(int port = 0)
		{
			if (port == 0)
			{
				TcpListener l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				port = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
			}
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			thread = new Thread(Loop) { IsBackground = true };
			thread.Start();
			return port;
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Close();
			listener = null;
		}

		void Loop()
		{
			HttpListener l = listener;
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); }
				catch (Exception) { return; }
				try { Serve(ctx); }
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
					ctx.Response.StatusCode = 500;
					ctx.Response.Close();
				}
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			HttpListenerRequest req = ctx.Request;
			if (req.HttpMethod == "GET")
			{
				string path = req.Url.AbsolutePath;
				string file = null;
				if (path == "/Ng7Config.json" || path == "/Ng7Config2.json")
					file = Path.Combine(Tables.resources, path.Substring(1));
				else if (path.StartsWith("/NEWS/"))
					file = Path.Combine(DataDir, "NEWS", Path.GetFileName(path));
				if (file != null && File.Exists(file))
					Send(ctx, File.ReadAllBytes(file), path.EndsWith(".json") ? "application/json" : "text/plain; charset=utf-8");
				else
				{
					ctx.Response.StatusCode = 404;
					ctx.Response.Close();
				}
				return;
			}
			string body;
			using (StreamReader sr = new StreamReader(req.InputStream, Encoding.UTF8)) body = sr.ReadToEnd();
			Dictionary<string, string> form = ParseForm(body);
			string q = req.Url.Query.TrimStart('?');
			int t;
			if (!int.TryParse(q, out t)) int.TryParse(F(form, "t"), out t);
			string reply;
			lock (this)
			{
				reply = Handle(t, form, req.Headers["sid"]);
				Save();
			}
			Send(ctx, Encoding.UTF8.GetBytes(reply), "application/json");
		}

		/// <summary>Writes the state file when the state changed since the last write.</summary>
		void Save()
		{
			if (StatePath == null) return;
			State st = new State { account = Account, phoneTokens = PhoneTokens, run = Sessions.Values.FirstOrDefault(x => x.inRun) };
			string json = JsonSerializer.Serialize(st, opts);
			if (json == saved) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StatePath)));
			File.WriteAllText(StatePath, json);
			saved = json;
		}

		static void Send(HttpListenerContext ctx, byte[] bytes, string type)
		{
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string kv in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int i = kv.IndexOf('=');
				string k = WebUtility.UrlDecode(i < 0 ? kv : kv.Substring(0, i));
				form[k] = i < 0 ? "" : WebUtility.UrlDecode(kv.Substring(i + 1));
			}
			return form;
		}

		static string F(Dictionary<string, string> form, string key)
		{
			string v;
			return form.TryGetValue(key, out v) ? v.Trim() : "";
		}

		static int FI(Dictionary<string, string> form, string key)
		{
			int v;
			int.TryParse(F(form, key), out v);
			return v;
		}

		/// <summary>Answers request t: {"ret":int,"data":{...}}.</summary>
		string Handle(int t, Dictionary<string, string> f, string sid)
		{
			JsonObject d = new JsonObject();
			int ret;
			Session s = null;
			if (Closed) ret = 100;
			else if (t > 0 && (sid == null || !Sessions.TryGetValue(sid, out s))) ret = 2;
			else
			{
				Regen();
				switch (t)
				{
					case -1: ret = F(f, "uid") == "" || F(f, "ss") != "YOUR_LOGIN_SECRET" ? 1 : Login(d); break;
					case -2: ret = F(f, "AccessToken") == "" ? 1 : Login(d); break;
					case -1001: ret = SmsCode(f); break;
					case -1002: ret = SmsLogin(f, d); break;
					case -1003: ret = PhoneLogin(f, d); break;
					case 1001: ret = All(d); break;
					case 1004: ret = EnergyReply(d); break;
					case 1005: ret = BuyEnergy(f, d); break;
					case 1101: ret = KillBoss(f, s, d); break;
					case 1102: ret = EnterMap(f, s, d); break;
					case 1103: ret = Settle(f, s, d); break;
					case 1301: ret = Wear(f); break;
					case 1303: ret = Sell(f, d); break;
					case 1304: ret = LockEquip(f, d); break;
					case 1305: ret = SellColors(f, d); break;
					case 1402: ret = Tasks(f, s, d); break;
					case 1501: ret = StartJob(f); break;
					case 1502: ret = EndJob(f, d); break;
					case 1601: ret = UnlockHero(f, d); break;
					case 1602: ret = Evolve(f, d); break;
					default: ret = 1; break;
				}
			}
			JsonObject reply = new JsonObject { ["ret"] = ret, ["data"] = d };
			return reply.ToJsonString();
		}

		static JsonNode Node(object o)
		{
			return JsonSerializer.SerializeToNode(o, o.GetType(), opts);
		}

		string RandomHex(int bytes)
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();
		}

		public static string MD5(string s)
		{
			return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
		}

		/// <summary>A new session; the account's run that no 1103 ended yet goes on in it, so a saved battle can still settle.</summary>
		int Login(JsonObject d)
		{
			Session s = Sessions.Values.FirstOrDefault(x => x.inRun) ?? new Session();
			if (s.sid != null) Sessions.Remove(s.sid);
			s.sid = RandomHex(16);
			Sessions[s.sid] = s;
			d["sid"] = s.sid;
			return 0;
		}

		int SmsCode(Dictionary<string, string> f)
		{
			string phone = F(f, "phone");
			if (phone == "") return 1;
			string code = rnd.Next(1000000).ToString("D6");
			SmsCodes[phone] = code;
			Console.WriteLine("SMS " + phone + " " + code);
			return 0;
		}

		int SmsLogin(Dictionary<string, string> f, JsonObject d)
		{
			string phone = F(f, "phone"), code;
			if (!SmsCodes.TryGetValue(phone, out code) || code != F(f, "code")) return 1;
			SmsCodes.Remove(phone);
			PhoneTokens[phone] = RandomHex(16);
			d["Token"] = PhoneTokens[phone];
			return 0;
		}

		int PhoneLogin(Dictionary<string, string> f, JsonObject d)
		{
			string token;
			if (!PhoneTokens.TryGetValue(F(f, "phone"), out token) || token != F(f, "token"))
			{
				d["a"] = 0;
				return 0;
			}
			d["a"] = 1;
			return Login(d);
		}
	}
}
