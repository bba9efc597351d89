/*
 * Counts gameplay events (sessions, modes played, facts, googly questions) in an AnalyticsField
 * record kept as JSON in PlayerPrefs, and logs each new count to Firebase Analytics. On Start it
 * loads the local record and asks the web service for the stored record; GetDataFromServer keeps
 * whichever side has more sessions and uploads local data when local is ahead. FirstSessionEvent
 * bumps the session once per object lifetime, adds play time, saves the JSON and uploads. Counters
 * changed by the other event methods stay in memory until the next save.
 */
using UnityEngine;
using Firebase.Analytics;
using System.Collections.Generic;

/// <summary>
/// JsonUtility matches JSON keys to these field names, both for PlayerPrefs and for the server
/// reply, so a rename stops that field from loading.
/// </summary>
[System.Serializable]
public class AnalyticsField
{
	public int Session;
	public int Practice_mode;
	public int Quick_play_mode;
	public int World_cup_mode;
	public int Facts;
	public int Googly_qus;
	public int Googly_ans;
	public int Googly_correct;
	/// <summary>
	/// Play time is read from a separate PlayerPrefs float and uploaded from timeSpent, so this
	/// field is only filled by a server reply.
	/// </summary>
	public float Total;
}

public class FAnalytics : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Start, so INSTANCE is null for callers that run before the first Start.
	/// </summary>
	static FAnalytics instance ; 

	int session;
	int matchesPlayed;
	int practiceMode;
	int quickPlayMode;
	int worldCupMode;
	int triviaAppeared;
	int googlyAppeared;
	int googlyAnswered;
	int googlyCorrect;
	/// <summary>
	/// Accumulated seconds of play, persisted under the "Total" PlayerPrefs key across launches.
	/// </summary>
	float timeSpent;
	/// <summary>
	/// Realtime clock value at the last accumulation; it starts at 0, so the first call counts time
	/// since app start.
	/// </summary>
	float timeCounted;

	AnalyticsField analyticsField_Local  = new AnalyticsField();
	AnalyticsField analyticsField_Server  = new AnalyticsField();
	AnalyticsField analyticsField_Current  = new AnalyticsField();
	string batBallAnalytics = "batballanalysis";

	void Awake()
	{
		AndroidInterface.INSTANCE.getBaseURL();
	}
	void Start()
	{
		// Keeps the counters and the pending web request alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
		instance = this;
		session = PlayerPrefs.GetInt("Session");

		string json = PlayerPrefs.GetString(batBallAnalytics);

		// A missing key returns an empty string, which leaves the zeroed default record in place.
		if(json != string.Empty)
		{
			analyticsField_Local = JsonUtility.FromJson<AnalyticsField>(json);
		}

		timeSpent = PlayerPrefs.GetFloat("Total");

		print("Total time Spent playing " + timeSpent);

		// Issued after the local load so the reply is compared against the saved counts.
		RequestServerdata();
	}

	public void SendEvent(string key, string value)
	{
		// The key serves as both the event name and the parameter name, with the count as a
		// string.
		FirebaseAnalytics.LogEvent(key, key, value);
	}

	public static FAnalytics INSTANCE
	{
		get
		{
			return instance;
		}
	}

	bool isFirstTime = true;
	/// <summary>
	/// isFirstTime is per instance, so later calls skip the increment but still update time, save
	/// and upload.
	/// </summary>
	public void FirstSessionEvent()
	{
		if(isFirstTime)
		{
			isFirstTime = false;
			print("First Session event send");
			analyticsField_Local.Session++;
			session = analyticsField_Local.Session;
			PlayerPrefs.SetInt("Session",session);
			SendEvent("First Session",session.ToString());
		}
		TotalTimeSpentInGame();

		string json = JsonUtility.ToJson(analyticsField_Local);
		PlayerPrefs.SetString(batBallAnalytics,json);
		SendLocalDataToServer();
	}

	public void ModePlayed(DataManager.GameMode gameMode)
	{
		print("game mode event send " + gameMode);
		switch(gameMode)
		{
		case DataManager.GameMode.Practice:
			analyticsField_Local.Practice_mode++;
			SendEvent("Practice_mode",analyticsField_Local.Practice_mode.ToString());
			break;
		case DataManager.GameMode.QuickPlay:
			analyticsField_Local.Quick_play_mode++;
			SendEvent("Quick_play_mode",analyticsField_Local.Quick_play_mode.ToString());
			break;
		case DataManager.GameMode.WorldCup:
			analyticsField_Local.World_cup_mode++;
			SendEvent("World_cup_mode",analyticsField_Local.World_cup_mode.ToString());
			break;
		}
	}

	public void FactTold()
	{
		print("fact told event send");
		analyticsField_Local.Facts++;
		SendEvent("Facts",analyticsField_Local.Facts.ToString());
	}

	public void GooglyQuestionAppear()
	{
		print("googly question appear event send");
		analyticsField_Local.Googly_qus++;
		SendEvent("Googly_qus",analyticsField_Local.Googly_qus.ToString());
	}

	public void GooglyQuestionAnswered()
	{
		print("google answer event send");
		analyticsField_Local.Googly_ans++;
		SendEvent("Googly_ans",analyticsField_Local.Googly_ans.ToString());
	}

	public void GooglyQuestionCorrect()
	{
		print("google correct event send");
		analyticsField_Local.Googly_correct ++;
		SendEvent("Googly_correct",analyticsField_Local.Googly_correct.ToString());
	}

	public void TotalTimeSpentInGame()
	{
		// Example: at the first call with realtime at 120 s, 120 is added; a later call at 300 s
		// adds 180.
		timeSpent += Time.realtimeSinceStartup - timeCounted;
		timeCounted = Time.realtimeSinceStartup;
		PlayerPrefs.SetFloat("Total",timeSpent);
		SendEvent("Total",timeSpent.ToString());
	}

	void OnApplicationPause()
	{
	}

	void OnApplicationQuit()
	{
		print("Application quit");
	}

	void Callback(SimpleJSON.JSONNode response,string error)
	{
		print(response);
	}

	void GetDataFromServer(SimpleJSON.JSONNode response , string error)
	{
		print(response["status"].Value == "\"error\"");
		try
		{
			if (error == null)
			{
				// The first element of the reply is parsed as the stored record.
				analyticsField_Server = JsonUtility.FromJson<AnalyticsField>(response[0].ToString());


				if(analyticsField_Local != null)
				{
					// Server 3 and local 5 sessions means local is ahead and is uploaded; on a tie
					// or when the server is ahead, the server record replaces the local one.
					if(analyticsField_Server.Session < analyticsField_Local.Session && analyticsField_Local != null)
					{

						print(analyticsField_Server.Session + "  " + analyticsField_Local.Session);
						SendLocalDataToServer();
					}
					else
					{
						print (analyticsField_Server.Session);
						// This shares the object, so later increments change the adopted record,
						// and it is saved at once.
						analyticsField_Local = analyticsField_Server;
						PlayerPrefs.SetString(batBallAnalytics,JsonUtility.ToJson(analyticsField_Local));
					}
				}
				else
				{
					// The adopted record is not written to PlayerPrefs in this branch.
					analyticsField_Local = analyticsField_Server;
				}
			}
			else
			{
				print("Error " + error);
			}
		}
		catch(System.Exception e)
		{
			print("error in getting ach from server " + e.StackTrace);
		}
	}

	/// <summary>
	/// Asks the select endpoint for this game and user; the reply goes to GetDataFromServer.
	/// </summary>
	void RequestServerdata()
	{
		Dictionary<string, object> param = new Dictionary<string, object> ();

		param.Add("Game","Batball");
		param.Add("User",UserManager.sharedInstance.USER.parent_user_id);
		param.Add("Password",UserManager.sharedInstance.USER.password);
		param.Add("Email",UserManager.sharedInstance.USER.email);

		print("Requesting data from server.");
		StartCoroutine(WSHelper.sharedInstance.getResponseFromURl("orientdb/analytics/select",param,GetDataFromServer));
	}

	/// <summary>
	/// Sends every counter as a string, with play time taken from timeSpent rather than the record.
	/// </summary>
	void SendLocalDataToServer()
	{
		Dictionary<string, object> param = new Dictionary<string, object> ();

		param.Add("Game","Batball");
		param.Add("User",UserManager.sharedInstance.USER.parent_user_id);
		param.Add("Session",analyticsField_Local.Session.ToString());
		param.Add("Practice_mode",analyticsField_Local.Practice_mode.ToString());
		param.Add("Quick_play_mode",analyticsField_Local.Quick_play_mode.ToString());
		param.Add("World_cup_mode",analyticsField_Local.World_cup_mode.ToString());
		param.Add("Facts",analyticsField_Local.Facts.ToString());
		param.Add("Googly_qus",analyticsField_Local.Googly_qus.ToString());
		param.Add("Googly_ans",analyticsField_Local.Googly_ans.ToString());
		param.Add("Googly_correct",analyticsField_Local.Googly_correct.ToString());
		param.Add("Total",timeSpent.ToString());
		param.Add("Password",UserManager.sharedInstance.USER.password);
		param.Add("Email",UserManager.sharedInstance.USER.email);


		print("Sending data " + param.Count);

		StartCoroutine(WSHelper.sharedInstance.getResponseFromURl("orientdb/analytics/add",param,Callback));
	}
}

/// <summary>
/// Holds a byte payload with its file name and MIME type.
/// </summary>
public class BinaryData
{
	public byte[] bytes;
	public string fileName;
	public string mimeType;

	public BinaryData(byte[] bytes,string fileName,string mimeType)
	{
		this.bytes = bytes;
		this.fileName = fileName;
		this.mimeType = mimeType;
	}

}
