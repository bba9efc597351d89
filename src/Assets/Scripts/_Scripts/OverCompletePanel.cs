/*
 * Shows a summary at the end of each over and resumes play when the player continues.
 * showOverCompletedWindow copies the live scoreboard texts and the current over's ball texts into
 * this panel. It also records the cumulative score for the over, so the runs scored in that over
 * can trigger achievements. ContinueButton resets the current-over display and then either shows
 * the commercial panel or restarts ball flipping.
 */
using UnityEngine;
using UnityEngine.UI;


public class OverCompletePanel : MonoBehaviour {

	public Text  title;

	public Text  scoreBoard_teamNameText;
    public Text  scoreBoard_teamScoreText;
    public Text  scoreBoard_oversText;
    public Text  scoreBoard_requiredText;

	public Text[] ballsText;
    /// <summary>
    /// Cumulative score at the end of each over, indexed by over number. Slot 0 stays 0, so
    /// subtracting it for over 1 gives that over's runs.
    /// </summary>
    public int[] overScore = new int[6];


    public void showOverCompletedWindow()
	{
		// The integer division turns balls into completed overs: 12 balls give "Over 2 complete!".
		title.text = "Over " + (GameManager.currentBalls / 6) + " complete!";
        overScore[(GameManager.currentBalls / 6)] = GameManager.currentScore;

		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.nextOver.text);
		Enable (0.3f);

		scoreBoard_teamNameText.text = GameManager.getInstance ().scoreBoardPanel.teamNameText.text;
		scoreBoard_teamScoreText.text = GameManager.getInstance ().scoreBoardPanel.teamScoreText.text;
		scoreBoard_oversText.text = GameManager.getInstance ().scoreBoardPanel.oversText.text;
		scoreBoard_requiredText.text = GameManager.getInstance ().scoreBoardPanel.requiredText.text;

		// Copies slot by slot from the current-over panel, so that panel needs at least as many
		// ball texts as this one.
		for (int i=0; i < ballsText.Length; i++) {
			ballsText[i].text = GameManager.getInstance ().currentOverPanel.ballsText[i].text;
		}

        print(GameManager.currentBalls/6);

        // Runs in this over are the current total minus the previous over's total. For example, 40
        // minus 40 is a maiden over and unlocks achievement 6, while 50 or more unlocks
        // achievement 8.
        if (overScore[(GameManager.currentBalls / 6)] - overScore[(GameManager.currentBalls / 6)-1] == 0 && !AchievementsManager.gameAchievements[6].status)
        {
            AchievementsManager.getInstance().AchievementComplete(6);
        }

        if ((overScore[(GameManager.currentBalls / 6)] - overScore[(GameManager.currentBalls / 6)-1] >= 50) && (!AchievementsManager.gameAchievements[8].status))
        {
            AchievementsManager.getInstance().AchievementComplete(8);
        }

    }

	public void ContinueButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		GameManager.getInstance ().currentOverPanel.init ();
		Disable (0);
        // After exactly 12 or 24 balls the commercial panel is shown instead of the play screen,
        // and flipping is not restarted here.
        if (GameManager.currentBalls == 12 || GameManager.currentBalls ==24)
            GameManager.getInstance().commercialPanel.Enable(0.3f);
        else
        {
            GameManager.getInstance().EnablePlayScreen(0.3f);
            GameManager.getInstance().playGamePanel.startFlipping();
        }
    }

    /// <summary>
    /// Same convention as the other panels: -1 shows the panel instantly, otherwise it slides in
    /// from the right and its children scale up with a 0.03s stagger.
    /// </summary>
    public void Enable(float delay)
    {
        this.gameObject.SetActive(true);
        if (delay == -1) return;

        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(900, 5);
        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, 5), 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay);
        delay += 0.2f;
        foreach (RectTransform rt in this.GetComponentsInChildren<RectTransform>())
        {
            if (rt.gameObject.tag != "DontScale" && rt.gameObject.activeInHierarchy)
            {
                DataManager.scaleElementUp(rt.gameObject, rt.transform.localScale, 1.05f, 0.8f, delay);
                delay += 0.03f;
            }
        }
    }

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
