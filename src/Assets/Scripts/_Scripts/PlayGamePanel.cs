/*
 * Runs the main play loop of the match. A countdown number and a page-flip coroutine cycle while
 * the player waits, and pressing play freezes the current digit and page. calculateBall turns that
 * result into runs, wickets, extras, sounds, character poses and streak counters. PlayButton then
 * updates the scoreboard and, 2.7s later, asks GameManager whether the match has ended. It then
 * either shows the over summary or starts the next delivery. Score, balls and wickets are static
 * fields on GameManager, and the streak counters live on DataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayGamePanel : MonoBehaviour {

    public  Text  flippingText, resultText;
    public  Button playButton, playButtonDumy, pauseButton;
    public  Text scoreText;
	public Image field;
    private float scoreProbablity = 0.6f;
    bool loadedOnce = false, isNoBall = false;
    public Sprite[] fieldings;
    /// <summary>
    /// Handle of the latest page-flip coroutine, so it can be stopped.
    /// </summary>
    Coroutine co;
    /// <summary>
    /// Name of the last page shown by the coroutine. calculateBall reads it.
    /// </summary>
    string page;
    /// <summary>
    /// Keeps growing and is only used modulo 10, so it cycles through the first ten pages of the
    /// sequence.
    /// </summary>
    int pageIndex = 0;

    private void Start()
    {
		// Each time a field is set, it gets a random sprite tinted with the opponent's main
		// colour. showOverCompleted re-rolls it the same way.
		field.overrideSprite = fieldings [Random.Range (0,fieldings.Length)];
		field.color = DataManager.getTeamColor_Main(DataManager.getInstance().OPPONENT_TEAM);
    }

    public void startFlipping()
	{
        playButton.interactable = true;
        playButtonDumy.interactable = true;
        pauseButton.interactable = true;

        GameManager.getInstance().character.showCharacter(Character.Type.Empty);



        resultText.text = "Click play to stop";
		// Random.Range with ints excludes the top value, so the count starts between 70 and 249.
		// At 0.07s per step, 100 flips take 7 seconds.
		int flips = Random.Range (70, 250);
		float flipSpeed = 0.07f;
		float time = (flipSpeed * flips);

		StartPageFlip ();

		LeanTween.value (flippingText.gameObject, flips, 0, time).setOnUpdate ((float newVal) => {
			flippingText.text = Mathf.FloorToInt(newVal) + "";
		}).setOnComplete (() => {
			// When the countdown reaches 0, a second tween counts 0 to 255 at the same per-step
			// rate, which keeps the number moving until play is pressed.
			LeanTween.value (flippingText.gameObject, 0, 255, flipSpeed*255).setOnUpdate ((float newVal) => {
				flippingText.text = Mathf.FloorToInt(newVal) + "";
			}).setLoopType (LeanTweenType.linear);
		});
	}

	public void StartPageFlip()
	{
		// Starting a coroutine on an inactive object fails in Unity, so this call does nothing
		// while the panel is hidden.
		if (this.gameObject.activeSelf) {
			co = StartCoroutine (PageFlipCoroutine ());
		}
	}

	public void stopPageFlip()
	{
		if(co != null)
			StopCoroutine (co);
	}

	/// <summary>
	/// Each step shows the page, waits 0.35s and then starts a fresh coroutine rather than looping.
	/// co is updated so a stop call always reaches the newest step.
	/// </summary>
	IEnumerator PageFlipCoroutine()
	{
		scoreText.text = (pageIndex % 10).ToString () ;
		// currentPageSequence must hold at least ten entries for the modulo-10 index.
		AndroidInterface.INSTANCE.ExpressionPlay(GameManager.getInstance().currentPageSequence [pageIndex % 10].ToString()); 
        page = GameManager.getInstance().currentPageSequence[pageIndex % 10].name;
        pageIndex++;
		yield return new WaitForSeconds (0.35f);
		co = StartCoroutine (PageFlipCoroutine ());
	}



    public void PlayButton()
    {
        playButton.interactable = false;
        playButtonDumy.interactable = false;
        pauseButton.interactable = false;

		LeanTween.cancel (flippingText.gameObject);
		StopCoroutine (co);
		AudioManager.PlaySound_ButtonClick ();
		// pageIndex has already been advanced past the last page shown, so the digit written here
		// and the stored page name come from consecutive steps.
		int ball = (pageIndex % 10);
        flippingText.text = ball + "";
		calculateBall();
		GameManager.getInstance ().scoreBoardPanel.updateScoreBoard ();
		// The 2.7s gap lets the result text, sound and character pose play before the end check
		// and the next delivery.
		LeanTween.delayedCall (2.7f, () => {
			GameManager.getInstance().checkForEnd();
			if(!GameManager.gameEnded)
			{
				// A no-ball or wide does not advance currentBalls, so the count can still be a
				// multiple of 6. For example, a wide right after ball 6 leaves it at 6, and
				// isNoBall stops the over summary from showing twice. It also covers a wide on
				// ball 0.
				if(GameManager.currentBalls % 6 == 0 && !isNoBall)
				{
                    showOverCompleted();
                    // Streaks are reset at each over's end, so a streak achievement must be
                    // completed within a single over.
                    DataManager.outCounter = 0;
                    DataManager.hit4Counter = 0;
                    DataManager.hit6Counter = 0;
                    DataManager.oneRunCounter = 0;
                }
				else{
					startFlipping();
				}
			}
		});

        if (GameManager.currentScore >= 100 && (!AchievementsManager.gameAchievements[9].status))
        {
            AchievementsManager.getInstance().AchievementComplete(9);
        }
    }

	/// <summary>
	/// The score starts as the last digit of flippingText. It is replaced whenever the page name is
	/// one of the ten flip names. Digits 0, 5, 7, 8 and 9 have special meanings: out, dot ball,
	/// no-ball, leg bye and wide. Only 1, 2, 3, 4 and 6 score their face value.
	/// </summary>
	public void calculateBall()
	{
		// Cleared for every delivery, so only the current ball's no-ball or wide affects the over
		// check in PlayButton.
		isNoBall = false;
        int score = System.Convert.ToInt32(flippingText.text.ToCharArray()[flippingText.text.ToCharArray().Length - 1] + "");
		switch (page)
		{
		case "flip_0a" :
                score = 0;
			break;
		case "flip_1a" :
                score = 1;
                break;
        case "flip_2a" :
                score = 2;
                break;
        case "flip_3a" :
                score = 3;
                break;
        case "flip_4a" :
                score = 4;
                break;
        case "flip_5a" :
                score = 5;
                break;
        case "flip_6a" :
                score = 6;
                break;
        case "flip_7a" :
                score = 7;
                break;
        case "flip_8a" :
                score = 8;
                break;
        case "flip_9a" :
                score = 9;
                break;
        }

		// A wicket counts as a legal ball. It ends every streak except outCounter, which builds
		// toward the three-outs achievement.
		if (score == 0) {
			resultText.text = "You got out!";
			GameManager.currentWickets++;
            GameManager.getInstance().currentOverPanel.assignScore("W");

            // Picks one of five out sounds with equal chance. The upper bound 5 is exclusive.
            int randomOutMusic = Random.Range(0, 5);
            if (randomOutMusic == 0)
                AudioManager.PlaySound_Out_1();
            else if (randomOutMusic == 1)
                AudioManager.PlaySound_Out_2();
            else if (randomOutMusic == 2)
                AudioManager.PlaySound_Out_3();
            else if (randomOutMusic == 3)
                AudioManager.PlaySound_Out_4();
            else if (randomOutMusic == 4)
                AudioManager.PlaySound_Out_5();

            GameManager.getInstance().character.showCharacter(Character.Type.Out);
            DataManager.outCounter++;
            DataManager.hit4Counter = 0;
            DataManager.hit6Counter = 0;
            DataManager.oneRunCounter = 0;
            GameManager.currentBalls++;
        } else if (score == 8) {
			resultText.text = "Leg Byes! You scored " + (1) + " runs.";
			GameManager.currentScore = GameManager.currentScore + 1;
            GameManager.getInstance().currentOverPanel.assignScore("LBye");


			GameManager.getInstance().character.showCharacter(Character.Type.LegBye);

            AudioManager.PlaySound_LegByes();
            DataManager.outCounter = 0;
            DataManager.hit4Counter = 0;
            DataManager.hit6Counter = 0;
            DataManager.oneRunCounter++;
			GameManager.currentBalls++;
		} else if (score == 7) {
			resultText.text = "It was a No ball.";
			GameManager.currentScore += 1;
            DataManager.outCounter = 0;
            DataManager.hit4Counter = 0;
            DataManager.hit6Counter = 0;
            DataManager.oneRunCounter++;
            isNoBall = true;

			GameManager.getInstance().character.showCharacter(Character.Type.NoBall);
            AudioManager.PlaySound_NoBall();
        } else if (score == 5) {
			resultText.text = "It was a dot ball.";
            GameManager.getInstance().currentOverPanel.assignScore("0");


            GameManager.getInstance().character.showCharacter(Character.Type.DotBall);
            AudioManager.PlaySound_NoRuns();
            DataManager.outCounter = 0;
            DataManager.hit4Counter = 0;
            DataManager.hit6Counter = 0;
            DataManager.oneRunCounter = 0;
            GameManager.currentBalls++;
		} else if (score == 9) {
			resultText.text = "It was a wide ball.";
			GameManager.currentScore ++;

			GameManager.getInstance().character.showCharacter(Character.Type.WideBall);
            AudioManager.PlaySound_WideBall();
            DataManager.outCounter = 0;
            DataManager.hit4Counter = 0;
            DataManager.hit6Counter = 0;
            DataManager.oneRunCounter++;
            isNoBall = true;
		}
		else {
			resultText.text = "You scored " + (score) + " runs.";
			GameManager.currentScore = GameManager.currentScore + score;
            // Only 1, 2, 3, 4 and 6 reach here. Every one of them is recorded in the over panel
            // and counts as a ball.
            GameManager.getInstance().currentOverPanel.assignScore(score+"");

			if (score == 2) {
				GameManager.getInstance().character.showCharacter(Character.Type.TwoRuns);
                AudioManager.PlaySound_TwoRuns();
                DataManager.outCounter = 0;
                DataManager.hit4Counter = 0;
                DataManager.hit6Counter = 0;
                DataManager.oneRunCounter = 0;
            }
			else if (score == 1) {
				GameManager.getInstance().character.showCharacter(Character.Type.OneRun);
                AudioManager.PlaySound_OneRun();
                DataManager.outCounter = 0;
                DataManager.hit4Counter = 0;
                DataManager.hit6Counter = 0;
                DataManager.oneRunCounter++;
            }
			else if (score == 3) {
				GameManager.getInstance().character.showCharacter(Character.Type.ThreeRuns);
                AudioManager.PlaySound_ThreeRuns();
                DataManager.outCounter = 0;
                DataManager.hit4Counter = 0;
                DataManager.hit6Counter = 0;
                DataManager.oneRunCounter = 0;
            }
			else if (score == 4) {
				GameManager.getInstance().character.showCharacter(Character.Type.FourRuns);
                // Two four sounds chosen with equal chance. Sixes use the same pattern below.
                int randomMusic = Random.Range(0, 2);
                if (randomMusic == 0)
                    AudioManager.PlaySound_FourRuns_1();
                else
                    AudioManager.PlaySound_FourRuns_2();

                DataManager.outCounter = 0;
                DataManager.hit4Counter++;
                DataManager.hit6Counter = 0;
                DataManager.oneRunCounter = 0;
            }
			else if (score == 6) {

				GameManager.getInstance().character.showCharacter(Character.Type.SixRuns);
                int randomMusic = Random.Range(0, 2);
                if (randomMusic == 0)
                    AudioManager.PlaySound_SixRuns_1();
                else
                    AudioManager.PlaySound_SixRuns_2();

                DataManager.outCounter = 0;
                DataManager.hit4Counter = 0;
                DataManager.hit6Counter++;
                DataManager.oneRunCounter = 0;
            }
			GameManager.currentBalls++;
		}

        checkAchievements();
	}


    /// <summary>
    /// Achievement thresholds on the streak counters are: 3 outs gives 5, 3 fours gives 1, 3 sixes
    /// gives 2, 6 fours gives 3, 6 sixes gives 4, and 6 one-run deliveries gives 7. Achievements
    /// that are already complete are skipped.
    /// </summary>
    public void checkAchievements()
    {
        if (!AchievementsManager.gameAchievements[5].status)
        {
            if (DataManager.outCounter >= 3)
                AchievementsManager.getInstance().AchievementComplete(5);
        }

        if (!AchievementsManager.gameAchievements[1].status)
        {
            if (DataManager.hit4Counter >= 3)
                AchievementsManager.getInstance().AchievementComplete(1);
        }

        if (!AchievementsManager.gameAchievements[2].status)
        {
            if (DataManager.hit6Counter >= 3)
                AchievementsManager.getInstance().AchievementComplete(2);
        }

        if (!AchievementsManager.gameAchievements[3].status)
        {
            if (DataManager.hit4Counter >= 6)
                AchievementsManager.getInstance().AchievementComplete(3);
        }

        if (!AchievementsManager.gameAchievements[4].status)
        {
            if (DataManager.hit6Counter >= 6)
                AchievementsManager.getInstance().AchievementComplete(4);
        }

        if (!AchievementsManager.gameAchievements[7].status)
        {
            if (DataManager.oneRunCounter >= 6)
                AchievementsManager.getInstance().AchievementComplete(7);
        }
    }

	public void showOverCompleted()
	{
        GameManager.getInstance().DisablePlayScreen(0);
		GameManager.getInstance().overCompletePanel.showOverCompletedWindow();

		field.overrideSprite = fieldings [Random.Range (0,fieldings.Length)];
		field.color = DataManager.getTeamColor_Main(DataManager.getInstance().OPPONENT_TEAM);
    }

    public void Enable(float delay)
    {
		if (delay == -1) {
			this.gameObject.SetActive (true);
			return;
		}

		this.gameObject.SetActive (true);
        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -600);
        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, -45), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
		});
    }

    /// <summary>
    /// Coroutines are stopped before either path, so page flipping ends even when the panel is
    /// hidden instantly.
    /// </summary>
    public void Disable(float delay)
    {
		StopAllCoroutines ();

        if (delay == -1)
        {
            this.gameObject.SetActive(false);
            return;
        }

		LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, -600), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
