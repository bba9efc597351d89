/*
 * Drives the game through Player's text commands so the tests can assert on the screen text it
 * returns. Start writes a settings file for the calling test, starts Player on it, seeds Random
 * and shows the first screen. Do runs every command, keeps the outputs in All and Last, and fails
 * when any Engine.log entry starts with "Exception". Until, Drive, Connect, Menu, Practice, Quick
 * and Play are built on Do and bring the game to a known screen. All fields are static and shared,
 * which is why test parallelization is turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class G
{
	public const int Port = 18765;
	/// <summary>
	/// All holds every output since the last Start or Restart, and Last holds only the newest one.
	/// Uid is the parent user id written by Start, and the tests reuse it to query the server.
	/// </summary>
	public static string All = "", Last = "", Uid;
	public static int Flip = -1;
	static string prefs;
	/// <summary>
	/// One server file is shared by every test in a run. The static constructor deletes it on first
	/// use of G, so each run begins without it.
	/// </summary>
	static readonly string server = Path.Combine(Path.GetTempPath(), "bb.server.json");

	static G() => File.Delete(server);

	/// <summary>
	/// The id comes from CallerMemberName, so each test gets its own files: a test named Splash
	/// writes bb-Splash.json and uses user id p-Splash. The edit runs after the port and user id
	/// are set, so it can change them too.
	/// </summary>
	public static string Start(Action<JsonNode> edit = null, bool fresh = true, int seed = 1, [CallerMemberName] string id = "")
	{
		JsonNode s = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
		s["serverPort"] = Port;
		s["user"]["parent_user_id"] = Uid = "p-" + id;
		edit?.Invoke(s);
		string path = Path.Combine(Path.GetTempPath(), "bb-" + id + ".json");
		File.WriteAllText(path, s.ToJsonString());
		Player.Start(path, prefs = Path.Combine(Path.GetTempPath(), "bb-" + id + ".prefs.json"), server, fresh);
		UnityEngine.Random.InitState(seed);
		All = "";
		Flip = -1;
		return Do("show");
	}

	public static string Do(string c)
	{
		Last = Player.Do(c);
		All += Last;
		Assert.DoesNotContain(UnityEngine.Engine.log, l => l.StartsWith("Exception"));
		MatchCollection m = Regex.Matches(Last, @"flip_(\d)a");
		// Only the last match counts, and subtracting '0' turns the captured character into its
		// digit, so "flip_7a" sets Flip to 7; Flip stays -1 until some output shows a flip.
		if (m.Count > 0) Flip = m[^1].Groups[1].Value[0] - '0';
		return Last;
	}

	public static string Until(Func<string, bool> ok, string c = "wait 1")
	{
		for (int n = 0; n < 60; n++)
			if (ok(Do(c))) return Last;
		Assert.Fail("never reached; last screen:\n" + Last);
		return null;
	}

	public static string Connect(string robot = "Miko-Blue")
	{
		Do("wait 9");
		Do("click BluetoothMenuButton.OnClick_MenuButton " + robot);
		return Until(o => o.Contains("-- MenuScene --"));
	}

	/// <summary>
	/// Drive presses the first of these buttons that the current screen offers. FirstOrDefault
	/// stops at the first match, so the googly answer is looked up only when no earlier button is
	/// offered.
	/// </summary>
	static IEnumerable<string> Steps()
	{
		yield return "HowToPlay.BackButton";
		yield return "TossPanel.TossSelectButton 0";
		yield return "TossPanel.PlayButton";
		yield return "DidYouKnowPanel.ContinueButton";
		yield return "PutBotOnFloor.ContinueButton";
		yield return "PlayGamePanel.PlayButton";
		yield return "OverCompletePanel.ContinueButton";
		yield return "CommercialPanel.ContinueButton";
		yield return "GooglyPanel.AnswerButton " + DataManager.didYouKnows[DataManager.getCurrentDYKNo()].answer;
	}

	public static string Drive(string until, Action<string, string, int[]> check = null)
	{
		// The loop stops once Last offers the target button, or after 600 steps. When no known
		// button is offered it waits one second. The check gets the button pressed (null on a
		// wait), the new output, and the score, balls, wickets and Flip taken just before the
		// step.
		for (int n = 0; n < 600 && !Last.Contains("click " + until); n++)
		{
			string c = Steps().FirstOrDefault(s => Last.Contains("click " + s));
			int[] before = { GameManager.currentScore, GameManager.currentBalls, GameManager.currentWickets, Flip };
			Do(c == null ? "wait 1" : "click " + c);
			check?.Invoke(c, Last, before);
		}
		Assert.Contains("click " + until, Last);
		return Last;
	}

	public static string Menu(Action<JsonNode> edit = null, bool fresh = true, int seed = 1, [CallerMemberName] string id = "")
	{
		Start(edit, fresh, seed, id);
		Connect();
		return Drive("ModeSelectionPanel.PracticeButton");
	}

	public static string Practice(int seed = 1, [CallerMemberName] string id = "")
	{
		Menu(null, true, seed, id);
		foreach (string c in new[] { "ModeSelectionPanel.PracticeButton", "PracticePanel.TeamSelectionButton 0", "PracticePanel.TeamSelectionButton 1", "PracticePanel.PlayButton" }) Do("click " + c);
		return Until(o => o.Contains("click TossPanel.TossSelectButton 0"));
	}

	public static string Quick(int seed = 1, [CallerMemberName] string id = "")
	{
		Menu(null, true, seed, id);
		Do("click ModeSelectionPanel.QuickPlayButton");
		return Do("click QuickPlayPanel.PlayButton");
	}

	public static string Play(Action<string, string, int[]> check = null) => Drive("MatchCompletePanel.ContinueButton", check);

	/// <summary>
	/// Restart reads the settings file that Start wrote for the same id and the prefs path from the
	/// last Start, and passes false. It does not reseed Random or reset Flip.
	/// </summary>
	public static void Restart([CallerMemberName] string id = "")
	{
		Player.Start(Path.Combine(Path.GetTempPath(), "bb-" + id + ".json"), prefs, server, false);
		All = "";
	}

	/// <summary>
	/// kv holds key and value pairs in turn, and integer division drops an odd last item. The call
	/// blocks on Result, and the JSON reply body is parsed.
	/// </summary>
	public static JsonNode Post(string path, params string[] kv) =>
		JsonNode.Parse(new HttpClient().PostAsync("http://127.0.0.1:" + Port + "/" + path,
			new FormUrlEncodedContent(Enumerable.Range(0, kv.Length / 2).Select(i => KeyValuePair.Create(kv[2 * i], kv[2 * i + 1])))).Result.Content.ReadAsStringAsync().Result);
}
