/*
 * Menu panel for a quick match against a random opponent. Enable calls init, which draws two
 * different teams and a difficulty through DataManager and shows their names and flags. It then
 * slides the panel in from one side. PlayButton speaks the matchup, fades in the game background
 * and slides the panel out; once that tween ends it loads GameScene and sets GameManager's mode
 * flags to quick play. Disable slides the panel out and deactivates it when the tween completes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuickPlayPanel : MonoBehaviour {
	public Text playerTeamText, opponentTeamText;
	public Image playerTeamFlag, opponentTeamFlag;
	public Button playButton;
	private bool loadedOnce=false;

	public void init()
	{
		// The integer Random.Range excludes its upper bound, so this gives 0 to 7.
		int playerTeam = Random.Range (0, 8);
		DataManager.setPlayerTeam (DataManager.getTeamByNumber (playerTeam));
		// The offset is 1 to 7, never 0 or 8, so the opponent always differs from the player. For
		// example, team 6 with offset 5 gives (6 + 5) % 8 = 3.
		DataManager.setOpponentTeam (DataManager.getTeamByNumber ((playerTeam + Random.Range (1, 8)) % 8));
		// The cast gives difficulty 0, 1 or 2.
		DataManager.generateRandomObjective ((DataManager.Difficulty)Random.Range (0, 3));

		playerTeamText.text = DataManager.getTeamName (DataManager.getPlayerTeam ());
		opponentTeamText.text = DataManager.getTeamName (DataManager.getOpponentTeam ());
		playerTeamFlag.sprite = DataManager.getTeamFlag (DataManager.getPlayerTeam ());
		opponentTeamFlag.sprite = DataManager.getTeamFlag (DataManager.getOpponentTeam ());
		playButton.interactable = true;
	}

	public void PlayButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		// The button is disabled at once, so a second press during the 0.3 s slide cannot start
		// another load.
		playButton.interactable = false;
		DataManager.scaleElementUp (playButton.gameObject, new Vector3(1f,1f,1f), 1.2f, 0.2f, 0);

		MenuManager.getInstance ().parentAppBar.Disable (0);
		MenuManager.getInstance ().gameBG.gameObject.SetActive (true);
		LeanTween.alpha(MenuManager.getInstance ().gameBG, 1, 0.3f).setEase(LeanTweenType.easeInOutQuad) ;

		AndroidInterface.INSTANCE.SpeakTTS (playerTeamText.text + " verses " + opponentTeamText.text);

		// The scene load and the mode flags wait for the slide-out to finish. The flags are set in
		// the same callback, right after the load is requested.
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2(-900, -38.7f), 0.3f).setEase (LeanTweenType.easeInOutQuad).setOnComplete (() => {
			SceneManager.LoadScene ("GameScene");
			GameManager.isWorldCupMatch=false;
			GameManager.isPracticeMode=false;
			GameManager.isQuickPlayMode=true;
		});
	}

	public void Enable(int direction, float delay)
	{	init ();
		this.gameObject.SetActive (true);
		// The sign of direction picks the side: 1 starts the panel at x = 900 (right), -1 at x =
		// -900 (left). It always ends at x = 0.
		this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900 * direction, -38.7f);
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (0, -38.7f), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);

		DataManager.setCurrentScreen (DataManager.TypeOfScreen.QuickPlayMenu);

		// The staggered pop-in runs only on the first Enable. It starts 0.2 s after the given
		// delay and adds 0.03 s per element. With delay 0 the elements start at 0.2, 0.23, 0.26 s,
		// and so on. Elements tagged DontScale and inactive ones are skipped.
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
		// The panel stays active until the slide-out ends, and only then is it turned off.
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (900 * direction, -38.7f), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete (() => {
			this.gameObject.SetActive(false);
		});
	}
}
