/*
 * Robot connection screen. Start checks whether the user's game list has an entry for this game
 * and reports when it is disabled or missing. RefreshRobotList starts a scan and, after a fixed
 * wait, fills the dropdown from the found robots. OnConnect then asks to connect to the robot
 * shown in the dropdown caption.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectBot : MonoBehaviour {

	public Text connectingBot;
	public GameObject connectButton;
	public GameObject refreshButton;

	Dropdown botList;
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	// Use this for initialization
	void Start () 
	{
		botList = GetComponentInChildren<Dropdown>();
		bool haveGame = false;
		// Every entry whose name matches is considered; a match with flag 0 shows the enable
		// prompt, and no match at all shows the data-missing message.
		for (int i = 0; i < UserManager.sharedInstance.USER.userGames.game.Count; i++) {
			if(UserManager.sharedInstance.USER.userGames.game[i].gameName == AndroidInterface.INSTANCE.gameName)
			{
				if(UserManager.sharedInstance.USER.userGames.game[i].flag == 0)
				{
					connectingBot.text = "Please enable game from My Miko app.";
				}
				haveGame = true;
			}
		}

		if (haveGame == false) {
			connectingBot.text = "Game data not available.";
		}
	}

	public void RefreshRobotList()
	{
		AndroidInterface.INSTANCE.FindRobots ();
		connectButton.SetActive (false);
		
		connectingBot.text = "Finding available robots.";
		SetRobotList ();
	}

	public void OnBotSelected(Dropdown d)
	{
		print (d.captionText.text);
	}

	public void OnConnect(Dropdown d)
	{
		// The dropdown's visible caption text is used as the robot's name.
		AndroidInterface.INSTANCE.RobotConnect (d.captionText.text);
		connectingBot.text = "Connecting "+ d.captionText.text;
	}

	void SetRobotList()
	{
		// Waits a fixed 3 seconds and then reads botsList as it stands; robots found later are not
		// listed until the next refresh.
		LeanTween.delayedCall (3, ()=>
		                       {	
			
			if (AndroidInterface.INSTANCE.botsList.Count > 0) {
				connectButton.gameObject.SetActive (true);
				botList.ClearOptions ();
				botList.AddOptions (AndroidInterface.INSTANCE.botsList);
			} else {
				connectingBot.text = "No robots found";
			}
		}
		);
	}

	void OnRobotConnected(AndroidUnityData audata)
	{

		if (audata.status == false) {
		}
	}

}
