/*
 * Shows the end-of-match result and returns the player to the menu or the world cup bracket. The
 * host calls init to fill in team names, flags and the win text from the static match state in
 * GameManager and DataManager, then Enable to slide the panel in. The continue button stays hidden
 * until three seconds after Enable. ContinueButton then picks the next scene from
 * GameManager.isWorldCupMatch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MatchCompletePanel : MonoBehaviour {

	public  Text 		 titleText, resultText;
	public  Text 		 playerTeamText, opponentTeamText;
	public  Image 		 playerTeamFlag, opponentTeamFlag;
	public  GameObject 	 continueButton; 

	public void init()
	{
		playerTeamText.text =  GameManager.playerTeamName;
		opponentTeamText.text =  GameManager.opponentTeamName;

		string title = (GameManager.winner == "player") ? GameManager.playerTeamName : GameManager.opponentTeamName;
		title += " won the match!";

		// Any winner value other than "player" is treated as an opponent win.
		string result = (GameManager.winner == "player") ? GameManager.playerTeamName + " defeated " + GameManager.opponentTeamName + " by " : GameManager.opponentTeamName + " defeated " + GameManager.playerTeamName + " by ";
		// The player wins by wickets left: 3 wickets lost gives "by 7 wickets!". The opponent wins
		// by runs short of a tie: target 120 and score 100 give 120 - 1 - 100 = 19 runs.
		result += (GameManager.winner == "player") ? (10 - GameManager.currentWickets) + " wickets!" : (DataManager.getTargetScore() - 1 - GameManager.currentScore) + " runs!";

		titleText.text = title;
		resultText.text = result;

		playerTeamFlag.sprite = DataManager.getTeamFlag (DataManager.getPlayerTeam());
		opponentTeamFlag.sprite = DataManager.getTeamFlag (DataManager.getOpponentTeam());

		FAnalytics.INSTANCE.ModePlayed(DataManager.getInstance().CURRENT_MODE);
		FAnalytics.INSTANCE.FirstSessionEvent();

	}

	public void ContinueButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.motionNull.text);
		// Both branches set static state that the next scene reads. The menu screen is chosen
		// before the load. The world cup winner and next-round flag are written after LoadScene,
		// which still works because a non-async load finishes on a later frame.
		if (GameManager.isWorldCupMatch == false) {
			DataManager.loadToScreen = DataManager.TypeOfScreen.ModeSelectionMenu;
            SceneManager.LoadScene("MenuScene");
            // Cancels every running tween so none keeps running after the scene changes.
            LeanTween.cancelAll();
        } else {
			SceneManager.LoadScene ("WorldCupScene");
			WorldCupManager.playerMatch_WinningTeam = (GameManager.winner == "player") ? DataManager.getPlayerTeam() : DataManager.getOpponentTeam();
			WorldCupManager.loadNextRound = true;
		}
		AudioManager.StopSound_AmbientSounds ();
    }

    /// <summary>
    /// A delay of -1 shows the panel at once with no animation. In that case the continue button
    /// stays inactive, because the return comes before the delayed call that reveals it.
    /// </summary>
    public void Enable(float delay)
	{
        this.gameObject.SetActive(true);
		continueButton.SetActive (false);
        if (delay == -1) return;

        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(900, 5);
        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, 5), 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay);
        // Children start popping 0.2s after the slide begins and are staggered by 0.03s each. With
        // delay 0.3 the first child scales at 0.5, the next at 0.53, and so on.
        delay += 0.2f;
        foreach (RectTransform rt in this.GetComponentsInChildren<RectTransform>())
        {
            if (rt.gameObject.tag != "DontScale" && rt.gameObject.activeInHierarchy)
            {
                DataManager.scaleElementUp(rt.gameObject, rt.transform.localScale, 1.05f, 0.8f, delay);
                delay += 0.03f;
            }
        }

		// The 3 second wait is counted from this call and does not depend on delay.
		LeanTween.delayedCall (3f, () => {
			continueButton.SetActive (true);
			DataManager.scaleElementUp (continueButton.gameObject, continueButton.transform.localScale, 1.05f, 0.8f, 0f);
		});
    }

    /// <summary>
    /// A delay of -1 hides the panel at once. Any other value slides it off to the left and
    /// deactivates it only when the tween completes.
    /// </summary>
    public void Disable(float delay)
    {
        if (delay == -1)
        {
            this.gameObject.SetActive(false);
            return;
        }

        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(-900, 5), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

}
