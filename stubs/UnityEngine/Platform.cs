// Stand-in for the Unity engine's services (UnityEngine): scenes, resources, PlayerPrefs, JsonUtility, time, input, web requests and the Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		internal static Dictionary<string, Action> scenes = new();
		public static void AddScene(string name, Action build) => scenes[name] = build;
		public static void LoadScene(string sceneName) => Engine.loading = sceneName;
		public static Scene GetActiveScene() => new Scene { name = Engine.scene };
	}
}

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => 1 / 30f;
		public static float time => (float)Engine.time;
		/// <summary>
		/// This equals the simulated game clock here, whereas in Unity it is real elapsed time
		/// since startup, unaffected by time scale.
		/// </summary>
		public static float realtimeSinceStartup => time;
	}

	public enum KeyCode { None, Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
	}

	public static class Application
	{
		public static string version => "1.0";
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.log.Add(message + "");
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class HideInInspector : Attribute { }

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new();

		public static void Add(string name, Object o)
		{
			assets[name] = o;
			if (o is GameObject g) Engine.MakeAsset(g);
		}

		public static Object Load(string path) => assets.TryGetValue(path, out var o) ? o : new[] { ".txt", ".json" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).Where(File.Exists).Select(f => new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) }).FirstOrDefault();

		public static T Load<T>(string path) where T : Object => Load(path) as T;

		/// <summary>
		/// This does nothing here, whereas Unity frees assets that are no longer referenced and
		/// returns an operation that can be waited on.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new();
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new();
		}

		static T Get<T>(string key, char type, T fallback, Func<string, T> parse) => prefs.TryGetValue(key, out var v) && v[0] == type ? parse(v.Substring(1)) : fallback;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i', defaultValue, int.Parse);

		public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f', defaultValue, s => float.Parse(s, CultureInfo.InvariantCulture));

		public static string GetString(string key, string defaultValue = "") => Get(key, 's', defaultValue, s => s);

		static void Set(string key, string value)
		{
			// Each change is written to the file at once here, when a file is set, whereas Unity
			// keeps changes in memory until Save is called or the application quits.
			prefs[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) => Set(key, "i" + value);

		public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString(CultureInfo.InvariantCulture));

		public static void SetString(string key, string value) => Set(key, "s" + value);

		public static bool HasKey(string key) => prefs.ContainsKey(key);

		public static void DeleteKey(string key)
		{
			prefs.Remove(key);
			Save();
		}

		public static void Save()
		{
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}
	}

	public static class JsonUtility
	{
		static JsonSerializerOptions options = new() { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowReadingFromString, Converters = { new References() } };
		internal static List<Object> ids = new();
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

		// As Unity does, an engine object in a plain class is written as its instance ID, which means nothing in another session.
		class References : JsonConverterFactory
		{
			public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
			public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o) => (JsonConverter)Activator.CreateInstance(typeof(Reference<>).MakeGenericType(t));
		}

		class Reference<T> : JsonConverter<T> where T : Object
		{
			public override T Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
			{
				int id = JsonDocument.ParseValue(ref r).RootElement.GetProperty("instanceID").GetInt32();
				return id > 0 && id <= ids.Count && ids[id - 1] ? ids[id - 1] as T : null;
			}

			public override void Write(Utf8JsonWriter w, T v, JsonSerializerOptions o)
			{
				if (v && !ids.Contains(v)) ids.Add(v);
				w.WriteStartObject();
				w.WriteNumber("instanceID", v ? ids.IndexOf(v) + 1 : 0);
				w.WriteEndObject();
			}
		}
	}

	public class AsyncOperation { }

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new();
		public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));
	}

	public class AndroidJavaObject : IDisposable
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		Type type;
		object obj;

		internal AndroidJavaObject(Type type, object obj)
		{
			this.type = type;
			this.obj = obj;
		}

		public AndroidJavaObject(string className, params object[] args) : this(Find(className), null) => obj = Activator.CreateInstance(type, args);

		internal static Type Find(string className) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);

		static T As<T>(object v) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)(v == null ? null : new AndroidJavaObject(v.GetType(), v)) : (T)v;

		object Run(string name, object[] args) => type.GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(obj, args.Select(a => a is AndroidJavaObject j ? j.obj : a).ToArray());

		public T GetStatic<T>(string fieldName) => As<T>(type.GetField(fieldName, All) is { } f ? f.GetValue(null) : type.GetProperty(fieldName, All).GetValue(null));

		public void Call(string methodName, params object[] args) => Run(methodName, args);

		public T Call<T>(string methodName, params object[] args) => As<T>(Run(methodName, args));

		public void Dispose() => obj = null;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Find(className), null) { }
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		static HttpClient http = new() { Timeout = TimeSpan.FromSeconds(3) };
		string url;
		WWWForm form;
		public string error;
		public bool isNetworkError, isHttpError;
		public DownloadHandler downloadHandler = new();

		public static UnityWebRequest Post(string uri, WWWForm form) => new() { url = uri, form = form };

		public void Dispose() => downloadHandler = null;

		public AsyncOperation SendWebRequest()
		{
			try
			{
				var r = http.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				downloadHandler.text = r.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (isHttpError = !r.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				isNetworkError = true;
				error = e.Message;
			}
			return new AsyncOperation();
		}
	}

	public class DownloadHandler
	{
		public string text = "";
	}
}
