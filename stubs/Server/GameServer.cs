// Stands in for the game's server: announcements, server time, gift codes, user data and the cloud save, state in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
	class Archive
	{
		public long id;
		public string account, device, name, data;
		public DateTime lastwritetime;
		public int samedeviceaccesstimes, differentdeviceaccesstimes;
	}

	public int SameDeviceAccessTimesThreshold = 3;
	public int DifferentDeviceAccessTimesThreshold = 1;
	readonly List<Archive> archives = new List<Archive>();
	readonly HttpListener listener = new HttpListener();
	readonly int port;
	long nextId = 1;
	Thread thread;
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, IncludeFields = true };

	public GameServer(int port)
	{
		this.port = port;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public void Start()
	{
		listener.Start();
		thread = new Thread(Loop) { IsBackground = true };
		thread.Start();
	}

	public void Stop()
	{
		listener.Stop();
		listener.Close();
	}

	void Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch (Exception) { return; }
			try
			{
				NameValueCollection p = HttpUtility.ParseQueryString(c.Request.Url.Query);
				if (c.Request.HasEntityBody)
					using (StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) p.Add(HttpUtility.ParseQueryString(r.ReadToEnd()));
				// One request a connection: an idle kept-alive one may drop while the client reuses it.
				c.Response.KeepAlive = false;
				string reply;
				lock (archives) reply = Handle(c.Request.Url.AbsolutePath.TrimEnd('/'), p);
				if (reply == null) c.Response.StatusCode = 404;
				else
				{
					byte[] b = Encoding.UTF8.GetBytes(reply);
					c.Response.ContentType = "application/json; charset=utf-8";
					c.Response.OutputStream.Write(b, 0, b.Length);
				}
			}
			catch (Exception e) { c.Response.StatusCode = 500; Console.Error.WriteLine(e); }
			c.Response.Close();
		}
	}

	static string Reply(int status, object data)
	{
		return JsonSerializer.Serialize(new Dictionary<string, object> { { "status", status }, { "data", data } }, json);
	}

	// 0 when every key has a value, else NotFoundParam (2000) or EmptyParam (2001).
	static int Missing(NameValueCollection p, params string[] keys)
	{
		foreach (string k in keys)
		{
			if (p[k] == null) return 2000;
			if (p[k] == "") return 2001;
		}
		return 0;
	}

	static object Info(Archive a, bool withData)
	{
		Dictionary<string, object> d = new Dictionary<string, object> {
			{ "id", a.id }, { "account", a.account }, { "device", a.device }, { "name", a.name },
			{ "lastwritetime", a.lastwritetime.ToString("yyyy-MM-dd HH:mm:ss") },
			{ "samedeviceaccesstimes", a.samedeviceaccesstimes }, { "differentdeviceaccesstimes", a.differentdeviceaccesstimes } };
		if (withData) d["data"] = a.data;
		return d;
	}

	Archive Find(NameValueCollection p)
	{
		long id;
		long.TryParse(p["id"], out id);
		Archive a = archives.Find(x => x.id == id);
		return a != null && (p["account"] == null || p["account"] == a.account) ? a : null;
	}

	string Handle(string path, NameValueCollection p)
	{
		int m;
		switch (path)
		{
			case "/php/announce":
				string file = Path.Combine(AppContext.BaseDirectory, "announcements.json");
				return Reply(0, JsonSerializer.Deserialize<JsonElement>(File.Exists(file) ? File.ReadAllText(file) : "[]"));
			case "/php/time":
				return Reply(0, new Dictionary<string, long> { { "timestamp", DateTimeOffset.UtcNow.ToUnixTimeSeconds() } });
			case "/php/exchange":
				m = Missing(p, "code");
				return Reply(m != 0 ? m : 3000, m != 0 ? "请输入礼包码" : "礼包码不正确");
			case "/php/userdata":
				m = Missing(p, "id");
				if (m != 0) return Reply(m, "缺少用户id");
				Archive u = Find(p);
				return u == null ? Reply(3000, "用户不存在") : Reply(0, Info(u, false));
			case "/cloud":
				return Cloud(p);
		}
		return null;
	}

	string Cloud(NameValueCollection p)
	{
		int m = Missing(p, "action");
		if (m != 0) return Reply(m, "action");
		Archive a;
		switch (p["action"])
		{
			case "conf":
				m = Missing(p, "account");
				if (m != 0) return Reply(m, "account");
				return Reply(0, new Dictionary<string, int> { { "samedeviceaccesstimesthreshold", SameDeviceAccessTimesThreshold }, { "differentdeviceaccesstimesthreshold", DifferentDeviceAccessTimesThreshold } });
			case "list":
				m = Missing(p, "account");
				if (m != 0) return Reply(m, "account");
				return Reply(0, archives.FindAll(x => x.account == p["account"]).ConvertAll(x => Info(x, false)));
			case "load":
				m = Missing(p, "id");
				if (m != 0) return Reply(m, "id");
				a = Find(p);
				return a == null ? Reply(3000, "archive") : Reply(0, Info(a, true));
			case "add":
				m = Missing(p, "account", "device", "data");
				if (m != 0) return Reply(m, "account, device, data");
				a = archives.Find(x => x.account == p["account"] && x.device == p["device"]);
				if (a == null)
				{
					a = new Archive { id = nextId++, account = p["account"], device = p["device"] };
					archives.Add(a);
				}
				a.name = p["name"] ?? "";
				a.data = p["data"];
				a.lastwritetime = DateTime.Now;
				return Reply(0, Info(a, false));
			case "update":
				m = Missing(p, "id", "account", "device", "data");
				if (m != 0) return Reply(m, "id, account, device, data");
				a = Find(p);
				if (a == null) return Reply(3000, "archive");
				if (a.device != p["device"]) return Reply(4001, "device");
				a.name = p["name"] ?? "";
				a.data = p["data"];
				a.lastwritetime = DateTime.Now;
				return Reply(0, Info(a, false));
			case "mark":
				m = Missing(p, "id", "device");
				if (m != 0) return Reply(m, "id, device");
				a = Find(p);
				if (a == null) return Reply(3000, "archive");
				bool same = a.device == p["device"];
				int limit = same ? SameDeviceAccessTimesThreshold : DifferentDeviceAccessTimesThreshold;
				if (limit > 0 && (same ? a.samedeviceaccesstimes : a.differentdeviceaccesstimes) >= limit)
					return Reply(4002, "times");
				if (same) a.samedeviceaccesstimes++;
				else a.differentdeviceaccesstimes++;
				return Reply(0, Info(a, false));
		}
		return Reply(1001, "action");
	}

	public static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		GameServer s = new GameServer(string.IsNullOrEmpty(port) ? 8765 : int.Parse(port));
		s.Start();
		Console.WriteLine("game server on http://127.0.0.1:" + s.port + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
