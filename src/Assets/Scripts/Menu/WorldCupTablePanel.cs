/*
 * Shows the world cup standings and fixtures and starts the player's next match. init either
 * creates groups and fixtures and saves them, or reloads saved ones, depending on the
 * IsWorldCupInProgress preference. UpdateAll then fills both group tables and, from round 3, the
 * semi-final and final tables, and opens the matching tab. Enable runs both steps on every
 * showing, so the manager field is set before any Update method reads it. PlayButton picks the
 * fixture for the pressed button, puts the player's team first, saves and loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WorldCupTablePanel : MonoBehaviour
{
	public Text titleText;
	public Button groupAButton;
	public GameObject groupAPanel ;
	/// <summary>
	/// The array fields hold one entry per table row, indexed like groupTableA and groupTableB.
	/// </summary>
	public Image[] groupAFlagImage ;
	public Text[] groupATeamName ;
	public Text[] groupAWins ;
	public Text[] groupALosses ;
	public Text[] groupAPlayed ;
	public Text[] groupAPoints ;
	public GameObject groupANextMatch_Panel ;
	public Button groupANextMatch_PlayButton ;
	public GameObject groupANextMatch_FinishedPanel ;
	public Image groupANextMatch_TeamA_Flag ;
	public Text groupANextMatch_TeamA_Text ;
	public Image groupANextMatch_TeamB_Flag ;
	public Text groupANextMatch_TeamB_Text ;

	public Button groupBButton;
	public GameObject groupBPanel ;
	public Image[] groupBFlagImage ;
	public Text[] groupBTeamName ;
	public Text[] groupBWins ;
	public Text[] groupBLosses ;
	public Text[] groupBPlayed ;
	public Text[] groupBPoints ;
	public GameObject groupBNextMatch_Panel ;
	public Button groupBNextMatch_PlayButton ;
	public GameObject groupBNextMatch_FinishedPanel ;
	public Image groupBNextMatch_TeamA_Flag ;
	public Text groupBNextMatch_TeamA_Text ;
	public Image groupBNextMatch_TeamB_Flag ;
	public Text groupBNextMatch_TeamB_Text ;

	public Button finalButton;
	public GameObject finalPanel ;
	public Image final1stSemi_TeamAFlag ;
	public Text final1stSemi_TeamAText ;
	public Image final1stSemi_TeamBFlag ;
	public Text final1stSemi_TeamBText;
	public GameObject final1stSemi_Panel ;
	public Button final1stSemi_PlayButton ;
	public Image final2ndSemi_TeamAFlag ;
	public Text final2ndSemi_TeamAText ;
	public Image final2ndSemi_TeamBFlag ;
	public Text final2ndSemi_TeamBText;
	public GameObject final2ndSemi_Panel ;
	public Button final2ndSemi_PlayButton ;

	public Image finalFinal_TeamAFlag ;
	public Text finalFinal_TeamAText ;
	public Image finalFinal_TeamBFlag ;
	public Text finalFinal_TeamBText;
	public GameObject finalFinal_Panel ;
	public Button finalFinal_PlayButton ;



	/// <summary>
	/// Set only by init; the Update methods and PlayButton read it, so init must run first.
	/// </summary>
	WorldCupManager worldCupManager ;

	public void init()
	{
		worldCupManager = WorldCupManager.getInstance ();

		// GetInt returns 0 for a missing key, so a first run also takes the new-tournament branch
		// and saves it at once.
		if (PlayerPrefs.GetInt ("IsWorldCupInProgress") == 0) {
			worldCupManager.InitTeamsToGroups ();
			worldCupManager.InitGroupMatches ();
			worldCupManager.SaveData ();
		} else {
			worldCupManager.LoadData ();
		}
	}

	public void UpdateAll()
	{
		// The next fixtures must be calculated before the group tables read nextMatchA and
		// nextMatchB.
		worldCupManager.calculateNextMatch ();
		UpdateGroupA ();
		UpdateGroupB ();

		// Rounds up to 2 are the group stage: the tab of the player's group opens and is also set
		// directly to its enlarged 1.2 scale. Calling the tab methods also plays the click sound.
		if (worldCupManager.currentGroupRound <= 2) {
			if (WorldCupManager.getInstance ().playerTeamInGroup == 0){
				GroupAButton ();
				groupAButton.transform.localScale = new Vector3 (1.2f , 1.2f , 1.2f) ;
			}
			else {
				GroupBButton ();
				groupBButton.transform.localScale = new Vector3 (1.2f , 1.2f , 1.2f) ;
			}
		}
		else if(worldCupManager.currentGroupRound >= 3){
			FinalButton ();
			UpdateSemiFinalsTable ();

			if (worldCupManager.currentGroupRound == 4) {
				UpdateFinalsTable ();
			}
		}
	}

	public void UpdateGroupA()
	{
		// Exactly four rows are filled, so groupTableA and each row array need at least four
		// entries.
		for (int i = 0; i < 4; i++) {
			groupAFlagImage [i].sprite = worldCupManager.groupTableA [i].flagImage;
			groupATeamName [i].text = worldCupManager.groupTableA [i].teamName;
			groupAWins [i].text = worldCupManager.groupTableA [i].wins + "";
			groupALosses [i].text = worldCupManager.groupTableA [i].losses + "";
			groupAPlayed [i].text = worldCupManager.groupTableA [i].played + "";
			groupAPoints [i].text = worldCupManager.groupTableA [i].points + "";

			// The player's row is tinted amber at 60% opacity through the parent Image of its
			// name; other rows get white at 13%.
			if (worldCupManager.groupTableA [i].team == WorldCupManager.playerTeam) {
				groupATeamName [i].transform.parent.GetComponent<Image> ().color = new Color (1f , 0.72f , 0f , 0.6f);
			} else {
				groupATeamName [i].transform.parent.GetComponent<Image> ().color = new Color (1f , 1f , 1f , 0.13f);
			}
		}

		// Flags and names here come from DataManager by team, not from the group table entries.
		groupANextMatch_TeamA_Flag.sprite = DataManager.getTeamFlag (worldCupManager.nextMatchA.teamA);
		groupANextMatch_TeamA_Text.text = DataManager.getTeamName (worldCupManager.nextMatchA.teamA);

		groupANextMatch_TeamB_Flag.sprite = DataManager.getTeamFlag (worldCupManager.nextMatchA.teamB);
		groupANextMatch_TeamB_Text.text = DataManager.getTeamName (worldCupManager.nextMatchA.teamB);

		// A play button appears only when the player's team is in the next fixture; the panel sits
		// at x 20 with the button and at x 85 without it.
		if (worldCupManager.nextMatchA.teamA == WorldCupManager.playerTeam || worldCupManager.nextMatchA.teamB == WorldCupManager.playerTeam) {
			groupANextMatch_PlayButton.gameObject.SetActive (true);
			groupANextMatch_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (20f , -300f);
		}
		else{
			groupANextMatch_PlayButton.gameObject.SetActive (false);
			groupANextMatch_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f , -300f);
		}

		// Once the group stage is over, at round 3 or later, a finished panel replaces the
		// next-match panel.
		if (WorldCupManager.getInstance ().currentGroupRound >= 3) {
			groupANextMatch_FinishedPanel.SetActive (true);
			groupANextMatch_Panel.SetActive (false);
		}
		else{
			groupANextMatch_FinishedPanel.SetActive (false);
			groupANextMatch_Panel.SetActive (true);
		}
	}

	/// <summary>
	/// Same steps as UpdateGroupA, over groupTableB, nextMatchB and the group B widgets.
	/// </summary>
	public void UpdateGroupB()
	{
		for (int i = 0; i < 4; i++) {
			groupBFlagImage [i].sprite = worldCupManager.groupTableB [i].flagImage;
			groupBTeamName [i].text = worldCupManager.groupTableB [i].teamName;
			groupBWins [i].text = worldCupManager.groupTableB [i].wins + "";
			groupBLosses [i].text = worldCupManager.groupTableB [i].losses + "";
			groupBPlayed [i].text = worldCupManager.groupTableB [i].played + "";
			groupBPoints [i].text = worldCupManager.groupTableB [i].points + "";

			if (worldCupManager.groupTableB [i].team == WorldCupManager.playerTeam) {
				groupBTeamName [i].transform.parent.GetComponent<Image> ().color = new Color (1f , 0.72f , 0f , 0.6f);
			} else {
				groupBTeamName [i].transform.parent.GetComponent<Image> ().color = new Color (1f , 1f , 1f , 0.13f);
			}
		}

		groupBNextMatch_TeamA_Flag.sprite = DataManager.getTeamFlag (worldCupManager.nextMatchB.teamA);
		groupBNextMatch_TeamA_Text.text = DataManager.getTeamName (worldCupManager.nextMatchB.teamA);

		groupBNextMatch_TeamB_Flag.sprite = DataManager.getTeamFlag (worldCupManager.nextMatchB.teamB);
		groupBNextMatch_TeamB_Text.text = DataManager.getTeamName (worldCupManager.nextMatchB.teamB);


		if (worldCupManager.nextMatchB.teamA == WorldCupManager.playerTeam || worldCupManager.nextMatchB.teamB == WorldCupManager.playerTeam) {
			groupBNextMatch_PlayButton.gameObject.SetActive (true);
			groupBNextMatch_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (20f , -300f);
		}
		else{
			groupBNextMatch_PlayButton.gameObject.SetActive (false);
			groupBNextMatch_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f , -300f);
		}

		if (WorldCupManager.getInstance ().currentGroupRound >= 3) {
			groupBNextMatch_FinishedPanel.SetActive (true);
			groupBNextMatch_Panel.SetActive (false);
		}
		else{
			groupBNextMatch_FinishedPanel.SetActive (false);
			groupBNextMatch_Panel.SetActive (true);
		}
	}

	public void UpdateSemiFinalsTable()
	{
		// The method is public, so it checks the round itself; before round 3 the semi-final
		// widgets are left untouched.
		if (worldCupManager.currentGroupRound >= 3) {
			// Both semi-final fixtures are shown, with flags and names from DataManager.
			final1stSemi_TeamAFlag.sprite = DataManager.getTeamFlag (worldCupManager.semiFinalMatchA.teamA);
			final1stSemi_TeamAText.text = DataManager.getTeamName (worldCupManager.semiFinalMatchA.teamA);

			final1stSemi_TeamBFlag.sprite = DataManager.getTeamFlag (worldCupManager.semiFinalMatchA.teamB);
			final1stSemi_TeamBText.text = DataManager.getTeamName (worldCupManager.semiFinalMatchA.teamB);



			final2ndSemi_TeamAFlag.sprite = DataManager.getTeamFlag (worldCupManager.semiFinalMatchB.teamA);
			final2ndSemi_TeamAText.text = DataManager.getTeamName (worldCupManager.semiFinalMatchB.teamA);

			final2ndSemi_TeamBFlag.sprite = DataManager.getTeamFlag (worldCupManager.semiFinalMatchB.teamB);
			final2ndSemi_TeamBText.text = DataManager.getTeamName (worldCupManager.semiFinalMatchB.teamB);

			// teamInSemiFinal picks the player's semi: 0 the first, 1 the second, any other value
			// neither. The player's fixture gets the play button and x 10; the others sit at x 85.
			if (worldCupManager.currentGroupRound == 3) {

				if (worldCupManager.teamInSemiFinal == 0) {
					final1stSemi_PlayButton.gameObject.SetActive (true);
					final2ndSemi_PlayButton.gameObject.SetActive (false);

					final1stSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10f, -70f);
					final2ndSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f, -145f);
				} else if (worldCupManager.teamInSemiFinal == 1) {
					final1stSemi_PlayButton.gameObject.SetActive (false);
					final2ndSemi_PlayButton.gameObject.SetActive (true);

					final1stSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f, -70f);
					final2ndSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10f, -145f);
				} else {
					final1stSemi_PlayButton.gameObject.SetActive (false);
					final2ndSemi_PlayButton.gameObject.SetActive (false);

					final1stSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f, -70f);
					final2ndSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f, -145f);
				}
			}
			else{
				// From round 4 on, both semis show without play buttons.
				final1stSemi_PlayButton.gameObject.SetActive (false);
				final2ndSemi_PlayButton.gameObject.SetActive (false);

				final1stSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f, -70f);
				final2ndSemi_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (85f, -145f);
			}
		}
	}

	public void UpdateFinalsTable()
	{
		finalFinal_TeamAFlag.sprite = DataManager.getTeamFlag (worldCupManager.finalMatch.teamA);
		finalFinal_TeamAText.text = DataManager.getTeamName (worldCupManager.finalMatch.teamA);

		finalFinal_TeamBFlag.sprite = DataManager.getTeamFlag (worldCupManager.finalMatch.teamB);
		finalFinal_TeamBText.text = DataManager.getTeamName (worldCupManager.finalMatch.teamB);

		// The play button and the x 10 position are set only when the player is in the final at
		// round 4; otherwise both are left as they were.
		if (worldCupManager.teamInFinal == 1 && worldCupManager.currentGroupRound == 4) {
			finalFinal_PlayButton.gameObject.SetActive (true);
			finalFinal_Panel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (10f, -75f);
		}
	}


	/// <summary>
	/// Opens the group A tab: its button tweens to 1.2 scale while the other two return to 1, and
	/// its panel pops in before the other two panels are hidden.
	/// </summary>
	public void GroupAButton()
	{
		AudioManager.PlaySound_ButtonClick ();

		LeanTween.scale (groupAButton.gameObject , new Vector3 (1.2f , 1.2f , 1.2f), 0.5f).setEase(LeanTweenType.easeOutBack) ;
		LeanTween.scale (groupBButton.gameObject , new Vector3 (1f , 1f , 1f), 0.5f).setEase(LeanTweenType.easeOutBack) ;
		LeanTween.scale (finalButton.gameObject , new Vector3 (1f , 1f , 1f), 0.5f).setEase(LeanTweenType.easeOutBack) ;


		DataManager.scaleElementUp (groupAPanel , new Vector3 (1f, 1f, 1f) , 1.05f , 0.5f , 0);
		groupAPanel.SetActive (true);
		groupBPanel.SetActive (false);
		finalPanel.SetActive (false);
	}

	/// <summary>
	/// Group B counterpart of GroupAButton; here group A's panel is hidden before group B's pops
	/// in.
	/// </summary>
	public void GroupBButton()
	{
		AudioManager.PlaySound_ButtonClick ();

		LeanTween.scale (groupAButton.gameObject , new Vector3 (1f , 1f , 1f), 0.5f).setEase(LeanTweenType.easeOutBack) ;
		LeanTween.scale (groupBButton.gameObject , new Vector3 (1.2f , 1.2f , 1.2f), 0.5f).setEase(LeanTweenType.easeOutBack) ;
		LeanTween.scale (finalButton.gameObject , new Vector3 (1f , 1f , 1f), 0.5f).setEase(LeanTweenType.easeOutBack) ;

		groupAPanel.SetActive (false);
		DataManager.scaleElementUp (groupBPanel , new Vector3 (1f, 1f, 1f) , 1.05f , 0.5f , 0);
		groupBPanel.SetActive (true);
		finalPanel.SetActive (false);
	}

	/// <summary>
	/// Final tab: both group panels are hidden and the final panel pops in.
	/// </summary>
	public void FinalButton()
	{
		AudioManager.PlaySound_ButtonClick ();

		LeanTween.scale (groupAButton.gameObject , new Vector3 (1f , 1f , 1f), 0.5f).setEase(LeanTweenType.easeOutBack) ;
		LeanTween.scale (groupBButton.gameObject , new Vector3 (1f , 1f , 1f), 0.5f).setEase(LeanTweenType.easeOutBack) ;
		LeanTween.scale (finalButton.gameObject , new Vector3 (1.2f , 1.2f , 1.2f), 0.5f).setEase(LeanTweenType.easeOutBack) ;

		groupAPanel.SetActive (false);
		groupBPanel.SetActive (false);

		DataManager.scaleElementUp (finalPanel , new Vector3 (1f, 1f, 1f) , 1.05f , 0.5f , 0);
		finalPanel.SetActive (true);
	}

	/// <summary>
	/// Button numbers map as follows: 0 is group A's next match, 1 is group B's, 2 and 3 are the
	/// semi the player is in, and any other value is the final.
	/// </summary>
	public void PlayButton(int buttonNumber)
	{
		AudioManager.PlaySound_ButtonClick ();
		DataManager.Team teamA, teamB;

		if (buttonNumber == 0) {
			teamA = worldCupManager.nextMatchA.teamA;
			teamB = worldCupManager.nextMatchA.teamB;
		} else if (buttonNumber == 1) {
			teamA = worldCupManager.nextMatchB.teamA;
			teamB = worldCupManager.nextMatchB.teamB;
		} else if (buttonNumber == 2) {
			// teamInSemiFinal 0 selects the first semi; any other value selects the second.
			if (worldCupManager.teamInSemiFinal == 0) {
				print ("button 2  1" + worldCupManager.semiFinalMatchA.teamA + " " + worldCupManager.semiFinalMatchA.teamB);
				teamA = worldCupManager.semiFinalMatchA.teamA;
				teamB = worldCupManager.semiFinalMatchA.teamB;
			} else {
				print ("button 2 2" + worldCupManager.semiFinalMatchA.teamA + " " + worldCupManager.semiFinalMatchA.teamB);
				teamA = worldCupManager.semiFinalMatchB.teamA;
				teamB = worldCupManager.semiFinalMatchB.teamB;
			}
		} else if (buttonNumber == 3) {
			if (worldCupManager.teamInSemiFinal == 0){
				print ("button 2  1" + worldCupManager.semiFinalMatchA.teamA + " " + worldCupManager.semiFinalMatchA.teamB);
				teamA = worldCupManager.semiFinalMatchA.teamA;
				teamB = worldCupManager.semiFinalMatchA.teamB;
			} else {
				print ("button 2 2" + worldCupManager.semiFinalMatchA.teamA + " " + worldCupManager.semiFinalMatchA.teamB);
				teamA = worldCupManager.semiFinalMatchB.teamA;
				teamB = worldCupManager.semiFinalMatchB.teamB;
			}
		} else {
			// isFinal is set only on this path; the group and semi branches leave it as it was.
			worldCupManager.isFinal = true;
			teamA = worldCupManager.finalMatch.teamA;
			teamB = worldCupManager.finalMatch.teamB;
		}

		print ("1 " + teamA + " " + teamB);

		// The player's team is moved into teamA, so fixture (X, player) becomes teamA player,
		// teamB X. If the player is already teamA, nothing changes.
		if (teamA != WorldCupManager.playerTeam) {
			teamB = teamA;
			teamA = WorldCupManager.playerTeam;
		}
		print ("2 " + teamA + " " + teamB);

		DataManager.setPlayerTeam (teamA);
		DataManager.setOpponentTeam (teamB);

		// The manager's state is saved before the scene changes.
		worldCupManager.SaveData ();




		LeanTween.move(GetComponent<RectTransform> () , new Vector2 (-900 , -12.5f) , 0.3f).setEase(LeanTweenType.easeInOutQuad).setOnComplete( ()=>{

			// LoadScene takes effect after the current frame, so the world cup flag set on the
			// next line is already in place when the game scene starts.
			SceneManager.LoadScene("GameScene");
			GameManager.isWorldCupMatch = true ;

		}) ;
	}




	/// <summary>
	/// Each showing reruns init and UpdateAll, reloading or creating tournament data. A delay of -1
	/// just activates the panel in place, with no slide or scale animation.
	/// </summary>
	public void Enable(float delay)
	{
		init ();
		UpdateAll ();

		gameObject.SetActive (true);
		if (delay == -1)
			return;

		// Slides in from x 900; children then scale in one by one from 0.2 s after the delay, 0.03
		// s apart.
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f , -12.5f);
		LeanTween.move(GetComponent<RectTransform> () , new Vector2 (0 , -12.5f) , 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay) ;

		delay += 0.2f;
		foreach( RectTransform element in GetComponentsInChildren<RectTransform> ()){
			if (element.gameObject.tag != "DontScale" && element.gameObject.activeInHierarchy) {
				DataManager.scaleElementUp (element.gameObject, element.transform.localScale, 1.05f, 0.8f, delay);
				delay += 0.03f;
			}
		}
	}

	public void Disable(float delay)
	{
		// A delay of -1 hides the panel at once; any other delay slides it left to x -900 and
		// deactivates it when the tween completes.
		if (delay == -1) {
			gameObject.SetActive (false);
			return;
		}

		LeanTween.move(GetComponent<RectTransform> () , new Vector2 (-900 , -12.5f) , 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete( ()=>{
			gameObject.SetActive (false);
		}) ;
	}

}
