// Stand-in for the Unity player: starts the Miko app and game server stand-ins, loads the first scene, runs frames and takes a person's typed clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static partial class Player
{
	static GameServer server;
	static bool registered;

	public static void Main(string[] args)
	{
		string settings = Path.Combine(AppContext.BaseDirectory, "settings.json"), prefs = "batball.prefs.json", serverFile = "batball.server.json";
		bool fresh = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--settings") settings = args[++i];
			else if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--server") serverFile = args[++i];
			else if (args[i] == "--fresh") fresh = true;
		}
		Start(settings, prefs, serverFile, fresh);
		Console.Write(Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line.Trim());
			Console.Write(Do(line));
		}
		server.Stop();
	}

	public static void Start(string settingsPath, string prefsPath, string serverPath, bool freshPrefs)
	{
		Engine.Reset();
		if (freshPrefs) File.Delete(prefsPath);
		PlayerPrefs.UseFile(prefsPath);
		MikoApp.Start(settingsPath);
		server?.Stop();
		server = GameServer.Start(MikoApp.settings.serverPort, serverPath);
		if (!registered) AddScenes();
		registered = true;
		SceneManager.LoadScene("LoadingScene");
		Engine.Frame();
	}

	public static string Do(string line)
	{
		string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string say = "", a = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "click" when a != "":
				say = Click(a, w.Length > 2 ? w[2] : null);
				Engine.Run(1f);
				break;
			case "key" when Enum.TryParse(a, true, out KeyCode k):
				Engine.PressKey(k);
				Engine.Run(1f);
				break;
			case "wait" when float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float s):
				Engine.Run(s);
				break;
			case "quit":
				Application.Quit();
				return "";
			case "show":
				break;
			default:
				return "commands: click Component.Method [arg] | key Escape | wait seconds | show | quit\n";
		}
		return say + Screen();
	}

	static IEnumerable<Transform> Tree(Transform t)
	{
		if (!Shown(t)) yield break;
		yield return t;
		for (int i = 0; i < t.childCount; i++)
			foreach (Transform x in Tree(t.GetChild(i))) yield return x;
	}

	static IEnumerable<Transform> All() => Engine.Roots().SelectMany(r => Tree(r.transform)).ToList();

	static bool Pressable(Button b) => b && b.enabled && b.interactable && b.onClick.persistentCalls.Count > 0;

	static IEnumerable<Button> Buttons() => All().Select(t => t.GetComponent<Button>()).Where(Pressable);

	static string Arg(object a) => a is bool b ? (b ? "true" : "false") : a is Object ? null : a?.ToString();

	static string Label(Button b)
	{
		Text t = Tree(b.transform).Select(x => x.GetComponent<Text>()).FirstOrDefault(x => x && x.text.Trim() != "");
		if (t) return t.text;
		Image i = Tree(b.transform).Skip(1).Select(x => x.GetComponent<Image>()).FirstOrDefault(x => x && x.sprite);
		return i ? i.sprite.name : null;
	}

	static string Click(string what, string arg)
	{
		foreach (Button b in Buttons())
			foreach (var (t, m, a) in b.onClick.persistentCalls)
				if (t.GetType().Name + "." + m == what && (arg == null || (Arg(a) ?? Label(b)) == arg))
				{
					b.onClick.Invoke();
					return "";
				}
		if (Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Button>(true)).Any(b => b.onClick.persistentCalls.Any(c => c.target.GetType().Name + "." + c.method == what)))
			return "no " + what + " button to press now\n";
		int dot = what.LastIndexOf('.');
		Type type = dot < 0 ? null : typeof(GameManager).Assembly.GetType(what.Substring(0, dot));
		MethodInfo mi = type?.GetMethods().FirstOrDefault(x => x.Name == what.Substring(dot + 1) && x.GetParameters().Length == (arg == null ? 0 : 1));
		MethodInfo get = typeof(GameObject).GetMethods().First(x => x.Name == "GetComponent" && x.IsGenericMethodDefinition && x.GetParameters().Length == 0);
		Object c = mi == null ? null : All().Select(x => (Object)get.MakeGenericMethod(type).Invoke(x.gameObject, null)).FirstOrDefault(x => x);
		if (!c) return "nothing to click for " + what + (arg == null ? "" : " " + arg) + "\n";
		Type pt = mi.GetParameters().FirstOrDefault()?.ParameterType;
		// Unlike a real player, a method with no pressable button is invoked directly on the first
		// shown component of its type.
		mi.Invoke(c, pt == null ? null : new[] { pt.IsEnum ? Enum.Parse(pt, arg) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) });
		return "";
	}

	static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		string last = null;
		foreach (string s in Engine.shown)
		{
			int i = s.IndexOf(": ");
			string head = i < 0 ? s : s.Substring(0, i);
			if (head == last) sb.Append(" | " + s.Substring(i + 2));
			else sb.Append((last == null ? "" : "\n") + s);
			last = head;
		}
		if (last != null) sb.Append('\n');
		Engine.shown.Clear();
		sb.Append("-- " + SceneManager.GetActiveScene().name + " --\n");
		List<Button> buttons = Buttons().ToList();
		HashSet<string> dup = new HashSet<string>(buttons.SelectMany(b => Calls(b).Select(c => (c, l: Label(b)))).GroupBy(x => x.c).Where(x => x.Select(y => y.l).Where(l => l != null).Distinct().Count() > 1).Select(x => x.Key));
		foreach (GameObject r in Engine.Roots()) Walk(r.transform, 0, sb, dup);
		return sb.ToString();
	}

	static IEnumerable<string> Calls(Button b) => b.onClick.persistentCalls.Select(c => "click " + c.Item1.GetType().Name + "." + c.Item2 + (Arg(c.Item3) is string a ? " " + a : ""));

	static bool IsPanel(Transform t) => panels.Contains(t.name.Replace("(Clone)", ""));

	static bool Shown(Transform t)
	{
		Vector2 p = t ? t.GetComponent<RectTransform>().anchoredPosition : default;
		// Only activeSelf and a fixed anchored-position window decide what is on screen here, not
		// layout, size or camera.
		return t && t.gameObject.activeSelf && Math.Abs(p.x) < 600 && p.y < 150 && p.y > -550;
	}

	static void Walk(Transform t, int depth, StringBuilder sb, HashSet<string> dup)
	{
		if (!Shown(t)) return;
		if (IsPanel(t))
		{
			List<string> texts = new List<string>(), buttons = new List<string>(), seen = new List<string>();
			Collect(t, true, texts, buttons, seen, dup);
			sb.Append(new string(' ', 2 * depth) + t.name.Replace("(Clone)", "") + (texts.Count > 0 ? ": " + string.Join(" | ", texts) : "") + "\n");
			if (buttons.Count > 0) sb.Append(new string(' ', 2 * depth + 2) + string.Join(" ", buttons) + "\n");
			depth++;
		}
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), depth, sb, dup);
	}

	static void Collect(Transform t, bool top, List<string> texts, List<string> buttons, List<string> seen, HashSet<string> dup)
	{
		if (!Shown(t) || !top && IsPanel(t)) return;
		Button b = t.GetComponent<Button>();
		if (Pressable(b))
		{
			string label = Label(b);
			foreach (string call in Calls(b))
				if (dup.Contains(call)) buttons.Add("[" + call + " " + label + "]");
				else if (!seen.Contains(call))
				{
					seen.Add(call);
					buttons.Add(label != null ? "[" + label + ": " + call + "]" : "[" + call + "]");
				}
			return;
		}
		Text x = t.GetComponent<Text>();
		if (x && x.text.Trim() != "") texts.Add(x.text);
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), false, texts, buttons, seen, dup);
	}
}
