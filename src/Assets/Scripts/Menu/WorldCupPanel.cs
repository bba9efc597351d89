/*
 * Menu panel where the player picks a team for the World Cup, or resumes one already in progress.
 * Enable runs init, which clears the choice, hides every selector and disables Play. It shows
 * Continue only when PlayerPrefs marks a cup as in progress. TeamSelectionButton moves the
 * highlight and enables Play. PlayButton wipes the saved cup and stores the new team before
 * StartWorldCup. ContinueButton goes straight to StartWorldCup, which slides the panel out, loads
 * WorldCupScene and sets GameManager's mode flags to World Cup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WorldCupPanel : MonoBehaviour {
	public Text titleText;
	public Button playButton;
	public GameObject continueButton;
	public Button[] teamButtons;
	public Image[] teamButtonSelectors;
	/// <summary>
	/// A value of -1 means no team is chosen. Play stays non-interactable until TeamSelectionButton
	/// sets a real index.
	/// </summary>
	private int playerTeam = -1;
	private bool loadedOnce=false;

	public void init()
	{
		titleText.text = "Select Your Team";
		playerTeam = -1;
		// teamButtons and teamButtonSelectors are indexed together, and the index is also the team
		// number. Each array must therefore have one entry per team, in the same order.
		for (int i = 0; i < teamButtons.Length; i++) {
			teamButtons [i].interactable = true;
			teamButtonSelectors [i].gameObject.SetActive (false);
		}
		playButton.interactable = false;
		// Unity's GetInt returns 0 for a missing key, so with no saved flag the Continue button is
		// hidden.
		continueButton.SetActive (PlayerPrefs.GetInt ("IsWorldCupInProgress") == 1);
	}

	public void TeamSelectionButton(int teamNo)
	{
		AudioManager.PlaySound_ButtonClick ();
		// The previous pick is restored to a normal, unhighlighted button before the new one is
		// marked.
		if (playerTeam != -1) {
			teamButtons [playerTeam].interactable = true;
			teamButtonSelectors [playerTeam].gameObject.SetActive (false);
		}
		playerTeam = teamNo;
		// The chosen button is made non-interactable, so clicking the current team again cannot
		// happen.
		teamButtons [teamNo].interactable = false;
		teamButtonSelectors [teamNo].gameObject.SetActive (true);
		titleText.text = DataManager.getTeamName (DataManager.getTeamByNumber (playerTeam));
		AndroidInterface.INSTANCE.SpeakTTS (titleText.text);
		DataManager.scaleElementUp (playButton.gameObject, playButton.transform.localScale, 1.09f, 0.9f, 0f);
		playButton.interactable = true;
	}

	public void PlayButton()
	{
		// The earlier tournament's saved data is cleared before the new team is stored, so Play
		// always starts a fresh cup.
		WorldCupManager.DeleteData ();
		DataManager.setPlayerTeam (DataManager.getTeamByNumber (playerTeam));
		StartWorldCup ();
	}

	public void ContinueButton()
	{
		// Continuing skips setting the player team and reuses whatever the saved cup holds.
		StartWorldCup ();
	}

	void StartWorldCup()
	{
		AudioManager.PlaySound_ButtonClick ();
		playButton.interactable = false;
		MenuManager.getInstance ().parentAppBar.Disable (0);
		WorldCupManager.loadNextRound = false;

		// As in quick play, the scene load and mode flags wait for the 0.3 s slide-out to end.
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2(-900, -38.7f), 0.3f).setEase (LeanTweenType.easeInOutQuad).setOnComplete (() => {
			SceneManager.LoadScene ("WorldCupScene");
			GameManager.isWorldCupMatch=true;
			GameManager.isPracticeMode=false;
			GameManager.isQuickPlayMode=false;
		});
	}

	public void Enable(int direction, float delay)
	{	init ();
		this.gameObject.SetActive (true);
		this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900 * direction, -38.7f);
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (0, -38.7f), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);

		DataManager.setCurrentScreen (DataManager.TypeOfScreen.WorldCupMenu);

		// The staggered pop-in runs on the first Enable only, starting at delay + 0.2 s and adding
		// 0.03 s per shown element not tagged DontScale.
		if(!loadedOnce){
			delay += 0.2f;
			foreach (RectTransform element in this.GetComponentsInChildren<RectTransform>()) 
			{	if (element.gameObject.tag != "DontScale" && element.gameObject.activeInHierarchy) {
					DataManager.scaleElementUp (element.gameObject, element.transform.localScale, 1.05f, 0.8f, delay);
					delay += 0.03f;
				}
			}
			loadedOnce = true;
		}
	}

	public void Disable(int direction, float delay)
	{
		// The panel is deactivated only after the slide-out tween completes.
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (900 * direction, -38.7f), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete (() => {
			this.gameObject.SetActive(false);
		});
	}
}
