/*
 * Bridges Unity and the Android activity in both directions, kept as one object across scenes.
 * Outgoing requests go through the static Call helpers, which fetch UnityPlayer.currentActivity
 * and invoke a Java method by name, optionally reading back a typed result. Incoming notices
 * arrive as string messages on the On* methods, which parse the JSON into AndroidUnityData where
 * needed and raise the matching event. Awake keeps the first instance, loads the user from the
 * activity and fills the paired robot list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidInterface : MonoBehaviour {

	public delegate void AndroidDataEvent(AndroidUnityData audata);
	public delegate void AndroidEvent();

	public event AndroidDataEvent Robotconnect;
	public event AndroidEvent Robotdisconnect;
	public event AndroidEvent SpeechRecoInit;
	public event AndroidDataEvent A2DPinit;
	public event AndroidEvent TTSinit;
	public event AndroidDataEvent AppUpdate;
	public event AndroidDataEvent TTScomplete;

	public List<string> botsList = new List<string>();
	public string gameName = "Batball";

	private static AndroidInterface instance;

	public static AndroidInterface INSTANCE
	{
		get
		{
			if(instance == null)
			{
				// The first access reuses a component already in the scene; only if there is none
				// does it create a new "AndroidInterface" object, whose Awake then registers it.
				instance = GameObject.FindObjectOfType<AndroidInterface>();
				if(instance == null)
				{
					GameObject go = new GameObject("AndroidInterface");
					instance = go.AddComponent<AndroidInterface>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		// A copy arriving with a later scene destroys itself, so exactly one object keeps
		// receiving the activity's messages and keeps its event subscribers.
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		// The user has to be loaded before anything reads UserManager; the activity's JSON string
		// is mapped onto User by JsonUtility.
		UserManager.sharedInstance.USER = JsonUtility.FromJson<User>(Call<string>("getUserData"));
		FindRobots();
	}

	static AndroidJavaObject Activity()
	{
		// The helper class is disposed here, while the returned activity object belongs to the
		// caller, and each Call disposes it through its own using.
		using(AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) return player.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public static void Call(string methodName, params object[] args)
	{
		using(AndroidJavaObject activity = Activity()) activity.Call(methodName, args);
	}

	public static T Call<T>(string methodName, params object[] args)
	{
		using(AndroidJavaObject activity = Activity()) return activity.Call<T>(methodName, args);
	}

	public int CheckLoginStatus()
	{
		return Call<int>("getLoginStatus");
	}

	public void CheckForUpdate(string robotName)
	{
		Call("checkForUpdate", gameName, Application.version);
	}

	public void RobotConnect(string robotName)
	{
		Call("connectRobot", robotName);
	}

	public void FindRobots()
	{
		botsList.Clear();
		// The list is rebuilt from scratch on each call. When nothing is paired it gets one
		// placeholder line, so it is never empty afterwards and callers cannot tell "none" by
		// Count alone.
		botsList.AddRange(Call<string[]>("getPairedRobots"));
		if(botsList.Count == 0)
		{
			botsList.Add("No devices have been paired");
		}
	}

	public void SpeakTTS(string text)
	{
		Call("speakTTS", text);
	}

	public void ExpressionPlay(string expression)
	{
		Call("playExpression", expression);
	}

	public void ImagePlay(ImageMsg msg)
	{
		Call("playImage", JsonUtility.ToJson(msg));
	}

	public void AtGameStart()
	{
		Call("atGameStart", gameName);
	}

	public void AtGameExit()
	{
		Call("atGameExit", gameName);
	}

	public string getBaseURL()
	{
		return Call<string>("getBaseURL");
	}

	/// <summary>
	/// Only the events that carry data use this; the rest ignore their JSON argument.
	/// </summary>
	AndroidUnityData Parse(string json)
	{
		return JsonUtility.FromJson<AndroidUnityData>(json);
	}

	public void OnRobotconnect(string json)
	{
		// With no subscribers the notice is dropped; each handler below follows the same rule.
		if(Robotconnect != null) Robotconnect(Parse(json));
	}

	public void OnRobotdisconnect(string json)
	{
		// A disconnect nobody listens for is not dropped. Instead the BotDisconnectPanel prefab is
		// loaded from Resources and instantiated.
		if(Robotdisconnect != null) Robotdisconnect();
		else Instantiate(Resources.Load("BotDisconnectPanel"));
	}

	public void OnSpeechRecoInit(string json)
	{
		if(SpeechRecoInit != null) SpeechRecoInit();
	}

	public void OnA2DPinit(string json)
	{
		if(A2DPinit != null) A2DPinit(Parse(json));
	}

	public void OnTTSinit(string json)
	{
		if(TTSinit != null) TTSinit();
	}

	public void OnAppUpdate(string json)
	{
		if(AppUpdate != null) AppUpdate(Parse(json));
	}

	public void OnTTScomplete(string json)
	{
		if(TTScomplete != null) TTScomplete(Parse(json));
	}
}
