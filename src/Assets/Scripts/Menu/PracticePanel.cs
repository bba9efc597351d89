/*
 * Sets up a practice match: the player picks their own team, then an opponent, from one row of
 * team buttons. TeamSelectionButton fills the player slot while currentlyScanningPlayer is true
 * and the opponent slot after that. The player close button clears both picks and the opponent
 * close button clears only the opponent. PlayButton stores both teams in DataManager and loads
 * GameScene. Enable calls init each time, so the panel always reopens with nothing picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PracticePanel : MonoBehaviour {
	/// <summary>
	/// Indices into teamButtons, teamFlagImages and teamButtonSelectors, which are indexed together
	/// and must line up; -1 means not picked.
	/// </summary>
	public int playerTeam = -1, opponentTeam = -1;
	/// <summary>
	/// True while the next team tap fills the player slot; the first pick clears it, and only init
	/// and SelectPlayerButton set it again.
	/// </summary>
	public bool currentlyScanningPlayer = true;
	public Text titleText, playerTeamButtonText, opponentTeamButtonText;
	public Button playButton;
	public Image selectPlayerImage, selectOpponentImage;
	private bool loadedOnce=false;
	public Button[] teamButtons;
	public Image[] teamFlagImages;
	public Image[] teamButtonSelectors;
	public Image selectPlayerCloseButton, selectOpponentCloseButton;
	public Scrollbar scrollBar;
	private bool isLeftClick=false;
	/// <summary>
	/// Seconds each scrollbar tween takes; incrementValue is the step per arrow press on the
	/// scrollbar's 0 to 1 range.
	/// </summary>
	public float HoldFrequency = 0.5f;		//half of a second
	private float incrementValue = 0.2f;


	public void TeamSelectionButton(int teamNo)
	{
		AudioManager.PlaySound_ButtonClick ();
		// The picked team's button is locked, so the opponent can never be the same team.
		teamButtons [teamNo].interactable = false;
		teamButtonSelectors [teamNo].gameObject.SetActive (true);
		if (currentlyScanningPlayer) {
			playerTeam = teamNo;
			currentlyScanningPlayer =false;
			titleText.text = "Select Opponent Team";
			playerTeamButtonText.text = DataManager.getTeamName (DataManager.getTeamByNumber (playerTeam));
			AndroidInterface.INSTANCE.SpeakTTS (playerTeamButtonText.text);

			playerTeamButtonText.color = Color.white;
			selectPlayerImage.color = DataManager.getTeamColor_Main (DataManager.getTeamByNumber (playerTeam));
			playerTeamButtonText.GetComponent<Outline> ().enabled = true;
			LeanTween.alpha (teamFlagImages [playerTeam].GetComponent<RectTransform> (), 0.5f, 0.01f);
			selectPlayerCloseButton.gameObject.SetActive(true);
		} 

		else 
		{
			opponentTeam = teamNo;
			currentlyScanningPlayer = false;

			// After the opponent pick every team is locked and dimmed, so a new pick needs one of
			// the close buttons first.
			for (int i = 0; i < teamButtons.Length; i++) {
				teamButtons [i].interactable = false;
				LeanTween.alpha (teamFlagImages [i].GetComponent<RectTransform> (), 0.5f, 0.01f);
			}
			opponentTeamButtonText.text = DataManager.getTeamName (DataManager.getTeamByNumber (opponentTeam));
			AndroidInterface.INSTANCE.SpeakTTS (opponentTeamButtonText.text);

			opponentTeamButtonText.color = Color.white;
			selectOpponentImage.color = DataManager.getTeamColor_Main (DataManager.getTeamByNumber (opponentTeam));
			opponentTeamButtonText.GetComponent<Outline> ().enabled = true;
			DataManager.scaleElementUp (playButton.gameObject, playButton.transform.localScale, 1.09f, 0.9f, 0f);
			playButton.interactable = true;
			selectOpponentCloseButton.gameObject.SetActive(true);
		}
		// True only after the opponent branch, because the first pick leaves opponentTeam at -1.
		if (playerTeam != -1 && opponentTeam != -1)
		{
			titleText.text = "Lets Go Play!";
		}
	}

	public void SelectPlayerButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		// Both picks are cleared, so the play button stays locked until two teams are chosen
		// again.
		playButton.interactable = false;
		titleText.text = "Select Your Team";
		playerTeamButtonText.text = "Select Player";
		opponentTeamButtonText.text = "Select Opponent";
		for (int i = 0; i < teamButtons.Length; i++) {
			teamButtons [i].interactable = true;
			teamButtonSelectors [i].gameObject.SetActive (false);
			LeanTween.alpha (teamFlagImages [i].GetComponent<RectTransform> (), 1f, 0.01f);
		}

		playerTeamButtonText.color = new Color (0.73f, 0.21f, 0.12f);
		playerTeamButtonText.GetComponent<Outline> ().enabled = false;
		selectPlayerImage.color = Color.white;

		opponentTeamButtonText.color = new Color (0.73f, 0.21f, 0.12f);
		opponentTeamButtonText.GetComponent<Outline> ().enabled = false;
		selectOpponentImage.color = Color.white;

		selectPlayerCloseButton.gameObject.SetActive(false);
		selectOpponentCloseButton.gameObject.SetActive(false);

		if (opponentTeam >= 0 && opponentTeam <= 7) {
			LeanTween.alpha (teamFlagImages [opponentTeam].GetComponent<RectTransform> (), 1f, 0.01f);
		}

		playerTeam = -1;
		opponentTeam = -1;
		currentlyScanningPlayer = true;
	}

	public void SelectOpponentButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		// Until a player team exists there is no opponent pick to clear.
		if (currentlyScanningPlayer) {
			return;
		}
		titleText.text = "Select Opponent Team";
		playButton.interactable = false;
		opponentTeamButtonText.text = "Select Opponent";

		for (int i = 0; i < teamButtons.Length; i++) {
			// The player's team stays locked, dimmed and marked, so it still cannot be picked as
			// the opponent.
			if (i != playerTeam) {
				teamButtons [i].interactable = true;
				teamButtonSelectors [i].gameObject.SetActive (false);
				LeanTween.alpha (teamFlagImages [i].GetComponent<RectTransform> (), 1f, 0.01f);
			}
		}
		opponentTeamButtonText.color = new Color (0.73f, 0.21f, 0.12f);
		selectOpponentImage.color = Color.white;
		opponentTeamButtonText.GetComponent<Outline> ().enabled = false;
		selectOpponentCloseButton.gameObject.SetActive(false);


		opponentTeam = -1;
		currentlyScanningPlayer = false;
	}

	public void PlayButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		DataManager.scaleElementUp (playButton.gameObject, new Vector3(1f,1f,1f), 1.2f, 0.2f, 0);

		// Both indices are valid here, since only the opponent pick makes the play button
		// interactable and every reset locks it again.
		DataManager.setPlayerTeam (DataManager.getTeamByNumber (playerTeam));
		DataManager.setOpponentTeam (DataManager.getTeamByNumber (opponentTeam));
		MenuManager.getInstance ().parentAppBar.Disable (0);
		MenuManager.getInstance ().gameBG.gameObject.SetActive (true);
		LeanTween.alpha(MenuManager.getInstance ().gameBG, 1, 0.3f).setEase(LeanTweenType.easeInOutQuad) ;

		AndroidInterface.INSTANCE.SpeakTTS (playerTeamButtonText.text+" verses "+opponentTeamButtonText.text);

		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2(-900, -38.7f), 0.3f).setEase (LeanTweenType.easeInOutQuad).setOnComplete (() => {
			// LoadScene finishes on the next frame, so the static GameManager flags set right
			// after it are already in place when the new scene starts.
			UnityEngine.SceneManagement.SceneManager.LoadScene ("GameScene");
			GameManager.isWorldCupMatch=false;
			GameManager.isPracticeMode=true;
			GameManager.isQuickPlayMode=false;
		});
	}

	public void init()
	{
		// Scrolls back to 0 over HoldFrequency seconds rather than jumping there.
		LeanTween.value (scrollBar.gameObject, scrollBar.value, 0, HoldFrequency).setOnUpdate((float newVal)=>{
			scrollBar.value = newVal;
		});		//resetting scrollbar to initial position

		titleText.text = "Select Your Team";
		playerTeam = -1;
		opponentTeam = -1;
		playerTeamButtonText.text = "Select Player";
		opponentTeamButtonText.text = "Select Opponent";
		for (int i = 0; i < teamButtons.Length; i++) {
			teamButtons [i].interactable = true;
			teamButtonSelectors [i].gameObject.SetActive (false);
			LeanTween.alpha(teamFlagImages [i].GetComponent<RectTransform> (), 1f, 0.01f);
		}
		currentlyScanningPlayer = true;
		playerTeamButtonText.color = new Color (0.73f, 0.21f, 0.12f);
		playerTeamButtonText.GetComponent<Outline> ().enabled = false;

		opponentTeamButtonText.color = new Color (0.73f, 0.21f, 0.12f);
		opponentTeamButtonText.GetComponent<Outline> ().enabled = false;
		selectPlayerImage.color = Color.white;
		selectOpponentImage.color = Color.white;

		selectPlayerCloseButton.gameObject.SetActive(false);
		selectOpponentCloseButton.gameObject.SetActive(false);
		playButton.interactable = false;
	}

	public void OnPointerDown(bool increment)
	{
		print ("Pointer down");
		AudioManager.PlaySound_ButtonClick ();
		isLeftClick = increment;
		// Invoke looks the method up by its name, so MoveScrollBar must keep that name for the
		// arrows to work.
		Invoke ("MoveScrollBar", 0);
	}

	public void OnPointerUp()
	{
	}

	public void MoveScrollBar()
	{
		// An increment of true subtracts the step: from 0.1 it gives -0.1, which is clamped to 0;
		// the other way, 0.9 gives 1.1, which is clamped to 1.
		float newVal = scrollBar.value;
		if (isLeftClick == true) {
			newVal -= incrementValue;
			if (newVal < 0) {
				newVal = 0;
			}
		} else 
		{
			newVal += incrementValue;
			if (newVal > 1) {
				newVal = 1;
			}
		}
		// The tween starts from the current value, so a press during a running tween goes on from
		// wherever that tween had reached.
		LeanTween.value (scrollBar.gameObject, scrollBar.value, newVal, HoldFrequency).setEase(LeanTweenType.easeOutSine ).setOnUpdate((float xVal) => {
			scrollBar.value = xVal;
		});
	}
	public void Enable(int direction, float delay)
	{	init ();
		this.gameObject.SetActive (true);
		this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900 * direction, -38.7f);
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (0, -38.7f), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);

		DataManager.setCurrentScreen (DataManager.TypeOfScreen.PracticeMenu);

		// The staggered child pulse runs only on the first Enable, starting at delay plus 0.2 s
		// with 0.03 s between children.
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
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (900 * direction, -38.7f), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete (() => {
			this.gameObject.SetActive(false);
		});
	}
}
