/*
 * Shows the batting side's running score, wickets, overs and the runs and balls still needed. init
 * sets the starting values from GameManager and the target from DataManager. updateScoreBoard
 * refreshes everything except the team name and oversText after each delivery. Enable and Disable
 * slide the panel down from above and back up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardPanel : MonoBehaviour {

    public Text teamNameText, teamScoreText, wicketsText, ballsText, oversText;
    public Text requiredText;
    bool loadedOnce = false;

    public void init()
    {
		teamNameText.text = GameManager.playerTeamName + ": ";
		teamScoreText.text = "" + (GameManager.currentScore);
        wicketsText.text = "" + (GameManager.currentWickets);
        // ballsText and oversText both show the overs value from GameManager, and only ballsText
        // is refreshed later.
        ballsText.text = (GameManager.getCurrentOvers()) + "";
        oversText.text =  (GameManager.getCurrentOvers()) + "";
        requiredText.text = DataManager.getTargetScore() + " runs in " + DataManager.getTargetBalls() + " balls";
	}

	public void updateScoreBoard()
	{
		teamScoreText.text = ""+ (GameManager.currentScore);
		wicketsText.text = "" + (GameManager.currentWickets);
        ballsText.text = GameManager.getCurrentOvers() + "";
        // Remaining runs and balls are clamped at zero. With target 120 and score 125 the text
        // reads 0 runs, not -5.
        int tempRuns = DataManager.getTargetScore() - GameManager.currentScore < 0 ? 0 : DataManager.getTargetScore() - GameManager.currentScore;
        int tempBalls = DataManager.getTargetBalls() - GameManager.currentBalls < 0 ? 0 : DataManager.getTargetBalls() - GameManager.currentBalls;
        requiredText.text = tempRuns + " runs in " + tempBalls + " balls";
    }

    public void Enable(float delay)
    {
        if (delay == -1)
        {
            this.gameObject.SetActive(true);
            return;
        }

        this.gameObject.SetActive(true);
        // A delay of -1 returns earlier and skips the slide. Otherwise the panel drops from y =
        // 300 to -21.
        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 300);
        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, -21), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay);

    }

    public void Disable(float delay)
    {
        if (delay == -1)
        {
            this.gameObject.SetActive(false);
            return;
        }

        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, 300), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

}
