// Stand-in for the game's server (orientdb web service): achievement and analytics rows per game and robot/user, kept in a JSON file that outlives the game, like its database.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
	const string Success = "{\"status\":\"success\"}", Error = "{\"status\":\"error\"}";
	static readonly Dictionary<string, int[]> achievementIds = new Dictionary<string, int[]> { ["8"] = new[] { 31, 60 } };
	static readonly string[] counters = { "Session", "Practice_mode", "Quick_play_mode", "World_cup_mode", "Facts", "Googly_qus", "Googly_ans", "Googly_correct", "Total" };
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	public Dictionary<string, int> achievements = new Dictionary<string, int>();
	public Dictionary<string, Dictionary<string, double>> analytics = new Dictionary<string, Dictionary<string, double>>();
	readonly HttpListener listener = new HttpListener();
	string file;

	public static GameServer Start(int port, string file)
	{
		GameServer server = File.Exists(file) ? JsonSerializer.Deserialize<GameServer>(File.ReadAllText(file), options) : new GameServer();
		server.file = file;
		server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.listener.Start();
		new Thread(server.Serve) { IsBackground = true }.Start();
		return server;
	}

	public void Stop() => listener.Close();

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); } catch (Exception) { return; }
			string answer;
			try
			{
				NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
				lock (achievements)
				{
					answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), form);
					if (answer == Success) File.WriteAllText(file, JsonSerializer.Serialize(this, options));
				}
			}
			catch (Exception e)
			{
				context.Response.StatusCode = 400;
				answer = JsonSerializer.Serialize(new { status = "error", message = e.Message });
			}
			if (answer == null) context.Response.StatusCode = 404;
			byte[] bytes = Encoding.UTF8.GetBytes(answer ?? Error);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	string Answer(string path, NameValueCollection f)
	{
		string robot = f["iGameId"] + "/" + f["vRobotId"] + "/", user = f["Game"] + "/" + f["User"];
		int[] ids;
		switch (path)
		{
			case "orientdb/achievements/select":
				if (!achievementIds.TryGetValue(f["iGameId"], out ids)) return "[]";
				return JsonSerializer.Serialize(Enumerable.Range(ids[0], ids[1] - ids[0] + 1).Select(id => new { Acheivements = "", Desc = "", ID = id, iGameId = int.Parse(f["iGameId"]), status = achievements.GetValueOrDefault(robot + id) }));
			case "orientdb/achievements/add":
				int n = int.Parse(f["ID"]);
				if (!achievementIds.TryGetValue(f["iGameId"], out ids) || n < ids[0] || n > ids[1]) return Error;
				achievements[robot + n] = int.Parse(f["status"]);
				return Success;
			case "orientdb/analytics/select":
				return analytics.TryGetValue(user, out var row) ? JsonSerializer.Serialize(new[] { row }) : Error;
			case "orientdb/analytics/add":
				analytics[user] = counters.ToDictionary(c => c, c => double.Parse(f[c] ?? "0", CultureInfo.InvariantCulture));
				return Success;
		}
		return null;
	}
}
