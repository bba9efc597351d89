/*
 * Keeps a fixed list of 30 achievements whose unlocked flags live in a static array, in
 * PlayerPrefs and on a web service. A single persistent instance builds the array from two
 * parallel text tables, fetches the server's records and merges each one with the local flag, so
 * that an achievement stays unlocked once either side has it. It then saves or loads every flag
 * locally. Unlocking later marks the entry, raises a notification, saves every flag and reports
 * the unlock to the server.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class AchievementsManager : MonoBehaviour
{

	/// <summary>
	/// Set from the length of achievementNames in init_FirstTime, so it is zero until that
	/// coroutine starts.
	/// </summary>
	public static int totalNoOfAchievements;
	/// <summary>
	/// Indexed by achievement number, the same index as the name and description tables.
	/// </summary>
	public static Achievement[] gameAchievements;



	/// <summary>
	/// Achievement is a struct, so assigning gameAchievements[i].status changes the array element
	/// in place; copying an element into a local variable first would not.
	/// </summary>
	public struct Achievement
	{
		public string name;
		public string description;
		public bool status;
	}

	//---------------------------------------------------------
	//# GAME ACHIEVEMENTS
	//---------------------------------------------------------
	private static string[] achievementNames = {
			//# BATTING
			"And So It Begins",	//# Ach 0
			"Triple 4", //# Ach 1
			"Triple 6", //# Ach 2
			"Boundary Man",	//# Ach 3
			"6 Shooter", 	//# Ach 4
			"Unlucky Ducky",	//# Ach 5
			"Connect the Dots", //# Ach 6
			"Just One More Time",	//# Ach 7
			"WTFifty",	//# Ach 8
			"Centurion",	//# Ach 9
			"A Legend is Born",	//# Ach 10
			"50-50",	//# Ach 11
			"Lucky No 7",	//# Ach 12
 			"Clean Slate",	//# Ach 13
			"Trivial Solution",	//# Ach 14
			
			//# COUNTRIES
			"Beast In Blue",	//# Ach 15
			"Kangaroo Crusher",		//# Ach 16
			"Peewee Kiwi",	//# Ach 17
			"All Gone South",	//# Ach 18
			"Something is Burning",	//# Ach 19
			"Out of Wind",	//# Ach 20
			"Not So Big Ben",	//# Ach 21
			"Green with Envy",	//# Ach 22
			
			"Moment of Glory",	//# Ach 23
			"Trophy Defender",	//# Ach 24
			"Invictus",	//# Ach 25
   			"Pushing the Limit",	//# Ach 26
			"Practice Makes Perfect",	//# Ach 27
			"Quickie",	//# Ach 28
			"In a Flash"	//# Ach 29
		};

	/// <summary>
	/// Read at the same index as achievementNames, so it needs at least as many entries; both
	/// tables hold 30.
	/// </summary>
	private static string[] achievementDescriptions = {
			//# BATTING
			"Claim your first victory.", //# Ach 0
			"Hit three 4s in a row.", //# Ach 1
			"Hit three 6s in a row.", //# Ach 2
			"Hit six 4s in a row.",	 //# Ach 3
			"Hit six 6s in a row.",	 //# Ach 4
			"Get out three times in a row.",	 //# Ach 5
			"Don't score any runs in an over",	 //# Ach 6
			"Score six 1 runs in an over.",	 //# Ach 7
			"Score 50 runs in 2 overs.",	 //# Ach 8
			"Score 100 runs in a match.",	 //# Ach 9
			"Achieve a score of 1000 runs overall.",	 //# Ach 10
			"Win a match without losing more than 5 wickets.",	 //# Ach 11
			"Win a match without losing more than 3 wickets.", //# Ach 12
			"Win a match without losing any wickets.",	 //# Ach 13
			"Win by a Googly Sixer.",	 //# Ach 14
			//#COUNTRIES
			"Win 5 matches playing as India.",	 	//# Ach 15
   			"Win 5 matches playing against Austrailia.",	//# Ach 16
			"Win 5 matches playing against New Zealand.",	//# Ach 17
			"Win 5 matches playing against South Africa.",	 //# Ach 18
			"Win 5 matches playing against Sri Lanka.",	//# Ach 19
			"Win 5 matches playing against West Indies.",	//# Ach 20
			"Win 5 matches playing against England.",	//# Ach 21
			"Win 5 matches playing against Pakistan.",	 //# Ach 22

			"Win the World Cup.",	 //# Ach 23
			"Win the World Cup 5 times.",	 //# Ach 24
			"Win the World Cup 10 times.",	 //# Ach 25
			"Win 5 matches in Practice Mode.",	 //# Ach 26
			"Win 10 matches in Practice Mode.",	//# Ach 27
			"Win 5 matches in Quick Play Mode.",	//# Ach 28
			"Win 10 matches in Quick Play Mode."	//# Ach 29
		};

	private static AchievementsManager instance;
	/// <summary>
	/// A second copy destroys its own GameObject and returns, so only the first instance persists
	/// across scenes and runs the setup.
	/// </summary>
	public void Start()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		if (instance)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		StartCoroutine(init_FirstTime());
	}

	public static AchievementsManager getInstance()
	{
		return instance;
	}


	/// <summary>
	/// Builds the array before the server fetch because SyncAchievements writes into
	/// gameAchievements by index.
	/// </summary>
	public IEnumerator init_FirstTime()
	{
		totalNoOfAchievements = achievementNames.Length;

		gameAchievements = new Achievement[totalNoOfAchievements];

		for (int i = 0; i < totalNoOfAchievements; i++)
		{
			gameAchievements[i] = new Achievement();
			gameAchievements[i].name = achievementNames[i];
			gameAchievements[i].description = achievementDescriptions[i];

		}
		yield return StartCoroutine(GetAchFromServer());

		// Only the key for index 1 is checked; if it is absent, every in-memory flag is written
		// out, and otherwise every flag is read back.
		if (!PlayerPrefs.HasKey("Achievement_No_1"))
		{
			SaveAchievementStatus();

		}
		else
		{
			LoadAchievementStatus();
		}
	}


	public void SaveAchievementStatus()
	{

		for (int a = 0; a < totalNoOfAchievements; a++)
		{
			PlayerPrefs.SetInt("Achievement_No_" + a, (gameAchievements[a].status) ? 1 : 0);
		}

	}
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so any index never saved loads as locked.
	/// </summary>
	public void LoadAchievementStatus()
	{
		print("Achievement Load");

		for (int a = 0; a < totalNoOfAchievements; a++)
		{
			gameAchievements[a].status = (PlayerPrefs.GetInt("Achievement_No_" + a) == 1) ? true : false;
		}
	}


	/// <summary>
	/// The number must lie between 0 and totalNoOfAchievements - 1, or the array access throws
	/// before anything is saved.
	/// </summary>
	public void AchievementComplete(int achievementNumber)
	{
		gameAchievements[achievementNumber].status = true;
		NotificationsManager.addNotifications(achievementNumber);
		SaveAchievementStatus();

		// The server ID is the index plus 31, so achievement 5 is sent as "36"; UpdateOnServer
		// uses the same offset.
		instance.SetAchToServer("1", (achievementNumber + 31).ToString());
	}

	IEnumerator GetAchFromServer()
	{
		Dictionary<string, object> t = new Dictionary<string, object>();
		t.Add("iGameId", "8");
		t.Add("vRobotId", UserManager.sharedInstance.USER.parent_user_id);
		yield return StartCoroutine(WSHelper.sharedInstance.getResponseFromURl("orientdb/achievements/select", t, GetAchievements));
	}
	void SetAchToServer(string status, string id)
	{
		Dictionary<string, object> fieldForServer = new Dictionary<string, object>();
		fieldForServer.Add("iGameId", "8");
		fieldForServer.Add("vRobotId", UserManager.sharedInstance.USER.parent_user_id);
		fieldForServer.Add("ID", id);
		fieldForServer.Add("status", status);
		print(id);
		StartCoroutine(WSHelper.sharedInstance.getResponseFromURl("orientdb/achievements/add", fieldForServer, SetAchievements));
	}

	/// <summary>
	/// Each element of the response array goes to SyncAchievements by its position in the array,
	/// not by its ID field. Any exception ends the loop and is only logged, so entries handled
	/// before it keep their merged state.
	/// </summary>
	void GetAchievements(JSONNode response, string error)
	{
		AcheivementData ad = new AcheivementData();
		try
		{
			if (response.AsArray.Count > 0)
			{
				for (int i = 0; i < response.AsArray.Count; i++)
				{
					Fields userData = JsonUtility.FromJson<Fields>(response.AsArray[i].ToString());
					ad.acheivements.Add(userData);
					SyncAchievements(i, userData);
				}
			}
		}
		catch (Exception)
		{
			print("Error in getting achievements");
		}
	}

	void SetAchievements(JSONNode response, string error)
	{
		print(response);
	}

	/// <summary>
	/// Merge rule: unlocked if the server status is 1 or the local flag is 1. For example, server 0
	/// and local 1 gives unlocked, and the server then receives status "1" for ID i + 31. Nothing
	/// is ever relocked.
	/// </summary>
	public void SyncAchievements(int i, Fields f)
	{

		bool serverStatus = (f.status.Equals(1)) ? true : false;
		int playerPrefsData = (!PlayerPrefs.HasKey("Achievement_No_" + i)) ? 0 : PlayerPrefs.GetInt("Achievement_No_" + i);

		bool localStatus = (playerPrefsData == 1) ? true : false;

		print(f.status + "\t" + serverStatus);

		bool unlocked;
		if (serverStatus || localStatus) {
			unlocked = true;
		}
		else {
			unlocked = false;
		}
		print(AchievementsManager.gameAchievements[i].status + AchievementsManager.gameAchievements.Length.ToString());
		AchievementsManager.gameAchievements[i].status = unlocked;

		PlayerPrefs.SetInt("Achievement_No_" + i.ToString(), unlocked ? 1 : 0);
		StartCoroutine(UpdateOnServer(i, unlocked));
	}

	/// <summary>
	/// Sends a request only when unlocked is true; a locked result leaves the server record as it
	/// is.
	/// </summary>
	IEnumerator UpdateOnServer(int x, bool unlocked)
	{
		print("Update On Server" + unlocked);
		if (unlocked)
		{
			Dictionary<string, object> fieldForServer = new Dictionary<string, object>();
			fieldForServer.Add("iGameId", "8");
			fieldForServer.Add("vRobotId", UserManager.sharedInstance.USER.parent_user_id);
			fieldForServer.Add("ID", (x + 31).ToString());
			fieldForServer.Add("status", "1");
			yield return StartCoroutine(WSHelper.sharedInstance.getResponseFromURl("orientdb/achievements/add", fieldForServer, UpdateOnServerCallback));
		}
	}
	void UpdateOnServerCallback(JSONNode jn, string err)
	{
	}
}

/// <summary>
/// JsonUtility fills these fields by matching JSON keys to the field names; only status is read,
/// and it counts as unlocked only when it equals 1.
/// </summary>
[System.Serializable]
public class Fields
{
	public string Acheivements = string.Empty;
	public string Desc = string.Empty;
	public int ID;
	public int iGameId;
	public int status;


}
/// <summary>
/// Filled in GetAchievements with every parsed record, but the instance is local to that call.
/// </summary>
[System.Serializable]
public class AcheivementData
{
	public List<Fields> acheivements = new List<Fields>();
}
