// Stand-in for the game's server (not the real one): answers the game on 127.0.0.1 only, as
// PhoneInterface reads it. Port 7539 brand data (from a JSON file), 7538 player data (what was
// posted for a phone id, answered back to it), 7540 statistics (logged), and a static file folder
// on a port of its own for the text and image hosts. Every request is logged.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

public class GameServerStub
{
	HttpListener listener = new HttpListener();
	Dictionary<string, Dictionary<string, string>> players = new Dictionary<string, Dictionary<string, string>>();
	string brandFile, filesDir;
	int brandPort, dataPort, statsPort, filesPort;
	Action<string> log;

	public static GameServerStub Start(string brandFile, string filesDir = null, int brandPort = 7539, int dataPort = 7538,
		int statsPort = 7540, int filesPort = 7541, Action<string> log = null)
	{
		GameServerStub s = new GameServerStub { brandFile = brandFile, filesDir = filesDir, brandPort = brandPort,
			dataPort = dataPort, statsPort = statsPort, filesPort = filesPort, log = log ?? Console.WriteLine };
		foreach (int port in new[] { brandPort, dataPort, statsPort })
			s.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		if (filesDir != null) s.listener.Prefixes.Add("http://127.0.0.1:" + filesPort + "/");
		s.listener.Start();
		System.Threading.Tasks.Task.Run(() => s.Loop());	// not on the caller's context (a test waits for its async voids)
		return s;
	}

	public void Stop()
	{
		listener.Close();
	}

	async void Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			try { Handle(ctx); }
			catch (Exception e) { log("server: error " + e.Message); ctx.Response.StatusCode = 500; ctx.Response.Close(); }
		}
	}

	void Handle(HttpListenerContext ctx)
	{
		HttpListenerRequest req = ctx.Request;
		int port = req.Url.Port;
		NameValueCollection form = ReadForm(req);
		StringBuilder line = new StringBuilder("server: " + req.HttpMethod + " " + port + " " + req.Url.AbsolutePath);
		foreach (string k in form.AllKeys) line.Append(" " + k + "=" + form[k]);
		log(line.ToString());

		if (port == filesPort) { ServeFile(ctx, req.Url.AbsolutePath); return; }
		string answer;
		if (port == brandPort)
		{
			JsonObject brand = JsonNode.Parse(File.ReadAllText(brandFile)).AsObject();
			if (!brand.ContainsKey("state")) brand["state"] = "success";
			if (!brand.ContainsKey("type")) brand["type"] = 1;
			answer = brand.ToJsonString();
		}
		else if (port == dataPort)
			answer = PlayerData(form);
		else
			answer = "{\"state\":\"success\"}";
		Send(ctx, 200, "application/json", Encoding.UTF8.GetBytes(answer));
	}

	// PostLevelStarAndScore sends score, lStarString, lScoreString; RequestGameData sends none of them
	// and gets type 2 with score, LevelScoreString, LevelStarString (all strings) when something was posted.
	string PlayerData(NameValueCollection form)
	{
		string phone = form["phoneId"] ?? "";
		lock (players)
		{
			if (form["score"] != null)
			{
				players[phone] = new Dictionary<string, string> { { "score", form["score"] },
					{ "LevelScoreString", form["lScoreString"] ?? "" }, { "LevelStarString", form["lStarString"] ?? "" } };
				return "{\"state\":\"success\",\"type\":1}";
			}
			if (!players.TryGetValue(phone, out Dictionary<string, string> saved))
				return "{\"state\":\"success\",\"type\":1}";
			JsonObject answer = new JsonObject { ["state"] = "success", ["type"] = 2 };
			foreach (KeyValuePair<string, string> kv in saved) answer[kv.Key] = kv.Value;
			return answer.ToJsonString();
		}
	}

	void ServeFile(HttpListenerContext ctx, string path)
	{
		string root = Path.GetFullPath(filesDir);
		string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
		if (!file.StartsWith(root) || !File.Exists(file)) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found")); return; }
		Send(ctx, 200, file.EndsWith(".png") ? "image/png" : "text/plain", File.ReadAllBytes(file));
	}

	static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
	{
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = type;
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	// Form posts (WWWForm: url-encoded).
	static NameValueCollection ReadForm(HttpListenerRequest req)
	{
		return HttpUtility.ParseQueryString(req.HasEntityBody ? new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd() : "");
	}
}

class Program
{
	// dotnet run --project stubs/GameServer -- --brand FILE [--files DIR] [--files-port 7541]
	//   [--brand-port 7539] [--data-port 7538] [--stats-port 7540]
	static void Main(string[] args)
	{
		Dictionary<string, string> opt = new Dictionary<string, string>();
		for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i]] = args[i + 1];
		int Port(string name, int def) => opt.ContainsKey(name) ? int.Parse(opt[name]) : def;
		if (!opt.ContainsKey("--brand"))
		{
			Console.WriteLine("usage: GameServer --brand FILE [--files DIR] [--files-port N] [--brand-port N] [--data-port N] [--stats-port N]");
			return;
		}
		GameServerStub.Start(opt["--brand"], opt.GetValueOrDefault("--files"), Port("--brand-port", 7539),
			Port("--data-port", 7538), Port("--stats-port", 7540), Port("--files-port", 7541));
		Console.WriteLine("server: listening on 127.0.0.1 (Ctrl+C to stop)");
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}
}
