// Stand-in for the Miko app and robot on the phone (the Android activity): login, user, paired robots, connect, TTS, expressions.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using com.unity3d.player;

public class MikoSettings
{
	public bool loggedIn;
	public MikoUser user = new MikoUser();
	public List<MikoRobot> robots = new List<MikoRobot>();
	public string requiredVersion = "1.0";
	public int androidSdk;
	public int serverPort;
}

public class MikoUser
{
	public string username = "", parent_user_id = "", email = "", password = "";
	public List<MikoGame> games = new List<MikoGame>();
}

public class MikoGame
{
	public string gameName = "";
	public int flag;
	public string GameVersion = "";
}

public class MikoRobot
{
	public string name;
	public bool inReach;
	public float dropsAfter;
}

public class MikoApp
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	public static MikoSettings settings;

	public static MikoApp Start(string settingsPath)
	{
		settings = JsonSerializer.Deserialize<MikoSettings>(File.ReadAllText(settingsPath), options);
		MikoApp app = new MikoApp();
		UnityPlayer.currentActivity = app;
		return app;
	}

	static void Send(float delay, string method, bool status)
	{
		Engine.After(delay, () => UnityPlayer.UnitySendMessage("AndroidInterface", method, "{\"status\":" + (status ? "true" : "false") + "}"));
	}

	public int getLoginStatus() => settings.loggedIn ? 1 : 0;

	public string getUserData()
	{
		MikoUser u = settings.user;
		return settings.loggedIn ? JsonSerializer.Serialize(new { u.username, u.parent_user_id, u.email, u.password, userGames = new { game = u.games } }, options) : "{}";
	}

	public string[] getPairedRobots() => settings.robots.Select(r => r.name).ToArray();

	public int getSdkVersion() => settings.androidSdk;

	public void connectRobot(string name)
	{
		MikoRobot robot = settings.robots.FirstOrDefault(r => r.name == name && r.inReach);
		if (robot != null)
		{
			Engine.shown.Add("robot connected: " + name);
			Send(1f, "OnRobotconnect", true);
			Send(1.5f, "OnA2DPinit", true);
			Send(2f, "OnTTSinit", true);
			Send(2.2f, "OnSpeechRecoInit", true);
			if (robot.dropsAfter > 0) Send(1f + robot.dropsAfter, "OnRobotdisconnect", false);
		}
		else
			Send(3f, "OnRobotconnect", false);
	}

	public void checkForUpdate(string gameName, string version)
	{
		Send(0.5f, "OnAppUpdate", double.Parse(settings.requiredVersion, CultureInfo.InvariantCulture) > double.Parse(version, CultureInfo.InvariantCulture));
	}

	public void speakTTS(string text)
	{
		Engine.shown.Add("robot says: " + text);
		Send(0.5f + text.Length * 0.06f, "OnTTScomplete", true);
	}

	public void playExpression(string expression)
	{
		Engine.shown.Add("robot shows: " + expression);
		Send(1f, "OnTTScomplete", true);
	}

	public void playImage(string json)
	{
		Engine.shown.Add("robot shows image: " + string.Join(" ", JsonNode.Parse(json)["seq"].AsArray().Select(f => f["frame"].ToString())));
	}

	public void atGameStart(string gameName) => Engine.shown.Add("robot app: " + gameName + " started");

	public void atGameExit(string gameName) => Engine.shown.Add("robot app: " + gameName + " exited");

	public string getBaseURL() => "http://127.0.0.1:" + settings.serverPort + "/";
}
