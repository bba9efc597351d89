using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toss panel in game screen.
/// </summary>
public class TossPanel : MonoBehaviour 
{
	/// <summary>
	/// Toss box.
	/// </summary>
	public RectTransform tossBox;
	/// <summary>
	/// Won toss box.
	/// </summary>
	public RectTransform wonTossBox;
	/// <summary>
	/// Lost toss box.
	/// </summary>
	public RectTransform lostTossBox;
	/// <summary>
	/// Chose to bat box.
	/// </summary>
	public RectTransform choseToBatBox;
	/// <summary>
	/// The play button.
	/// </summary>
	public RectTransform playButton;
	//! the lost toss box's text for team name
	public Text lostTossBox_TeamNameText;
	//! the lost toss box's score text for team which won the toss
	public Text lostTossBox_ScoreTeamNameText;
	//! the lost toss box's score text
	public Text lostTossBox_ScoreText;
	//! the lost toss box's overs text
	public Text lostTossBox_OversText;
	//! the lost toss box's toss result text
	public Text lostTossBox_TossResultText;
	//! the lost toss box's target text
	public Text lostTossBox_TargetText;
	//! the lost toss box's flag image
	public Image lostTossBox_FlagImage;
	//! the chose to bat box's flag image
	public Image choseToBat_FlagImage;

    private bool isTargetTold;

	/// <summary>
	/// Shows the toss box.
	/// </summary>
	public void showTossBox()
	{
        wonTossBox.gameObject.SetActive(false);
        lostTossBox.gameObject.SetActive(false);
        choseToBatBox.gameObject.SetActive(false);
        EnablePanel(tossBox.gameObject, 1, 1);
	}
	
	//! when one of the button on toss box (heads/tails) is selected
	/*!
		\param value value of the button- 0 for Heads, 1 for Tails
	*/
	public void TossSelectButton(int value)
	{
		AudioManager.PlaySound_ButtonClick();
		ImageMsg msg = new ImageMsg();
		msg.type = 3;
		msg.size = 39;
		msg.imagetype = 1;
		msg.loop = 0;
		
		// A value other than 0 or 1 plays no frame but still continues to the objective and the
		// lost toss box.
		if(value == 0)
		{
			ImgFrame imgFrame = new ImgFrame();
			imgFrame.frame = 103;
			imgFrame.id = 3;
			imgFrame.rate = 0;
			msg.seq.Add(imgFrame);
			AndroidInterface.INSTANCE.ImagePlay(msg);
		}
		else if(value == 1)
		{
			ImgFrame imgFrame = new ImgFrame();
			imgFrame.frame = 104;
			imgFrame.id = 3;
			imgFrame.rate = 0;
			msg.seq.Add(imgFrame);
			AndroidInterface.INSTANCE.ImagePlay(msg);
		}

		// rand is in [0, 1], so about 30% of tosses give Hard, 50% Medium and 20% Easy.
		float rand = Random.Range(0f, 1f);
		
		if(rand <= 0.3f)
		{
			DataManager.generateRandomObjective(DataManager.Difficulty.Hard);
		}
		else if(rand <= 0.8f)
		{
			DataManager.generateRandomObjective(DataManager.Difficulty.Medium);
		}
		else
		{
			DataManager.generateRandomObjective(DataManager.Difficulty.Easy);
		}

		// The objective must be generated first, because showLostTossBox reads the target score,
		// wickets and balls from it. The box shown here does not depend on value.
		showLostTossBox();
	}
	
	//! Shows the won toss box.
	public void showWonTossBox()
	{
		lostTossBox.gameObject.SetActive(false);
		choseToBatBox.gameObject.SetActive(false);
        DisablePanel(tossBox.gameObject, -1, 0f);
        EnablePanel(wonTossBox.gameObject, 1, 0.3f);
	}

	//! when BAT button is clicked on won toss box
	public void BatButton()
	{
		AudioManager.PlaySound_ButtonClick();
		showChoseToBatBox();
	}

	//! when BALL button is clicked on won toss box
	public void BallButton()
	{
		AudioManager.PlaySound_ButtonClick();
		// showLostTossBox writes the opponent's toss text and flag, so both are overwritten here
		// afterwards; swapping the order would show the opponent's.
		showLostTossBox();
		lostTossBox_TossResultText.text = GameManager.playerTeamName + " won the toss and chose to ball.";
		lostTossBox_FlagImage.sprite = DataManager.getTeamFlag(DataManager.getPlayerTeam());
	}

	//! show to bat box
	public void showChoseToBatBox()
	{
		tossBox.gameObject.SetActive(false);
		lostTossBox.gameObject.SetActive(false);
        DisablePanel(wonTossBox.gameObject, -1, 0f);
        EnablePanel(choseToBatBox.gameObject, 1, 0.3f);

		choseToBat_FlagImage.sprite = DataManager.getTeamFlag(DataManager.getPlayerTeam());
	}

	//! Show lost toss box.
	public void showLostTossBox()
	{
		print("toss lost box");
		wonTossBox.gameObject.SetActive(false);
		choseToBatBox.gameObject.SetActive(false);
		AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.tossResult.text);
		// Reached from the won toss box, the toss box is already inactive, so it is slid out only
		// when still shown.
		if(tossBox.gameObject.activeInHierarchy)
        {
            DisablePanel(tossBox.gameObject, -1, 0f);
        }
        EnablePanel(lostTossBox.gameObject, 1, 0.5f);
        lostTossBox.gameObject.SetActive(true);
		lostTossBox_TeamNameText.text = GameManager.opponentTeamName;
        lostTossBox_ScoreTeamNameText.text = GameManager.opponentTeamName;
        // The shown score is one below the target, e.g. target 121 shows "120 / wickets".
        lostTossBox_ScoreText.text = (DataManager.getTargetScore() - 1) + " / " + DataManager.getTargetWickets();
		// Integer division gives whole overs: 30 balls shows "5", and 33 balls also shows "5".
		lostTossBox_OversText.text = (DataManager.getTargetBalls() / 6) + "";
		lostTossBox_FlagImage.sprite = DataManager.getTeamFlag(DataManager.getOpponentTeam());
		lostTossBox_TossResultText.text = GameManager.opponentTeamName + " won the toss and chose to bat.";
		lostTossBox_TargetText.text = "Target: Score " + DataManager.getTargetScore() + " runs in " + DataManager.getTargetBalls() + " balls to defeat " + GameManager.opponentTeamName + "!";
        // Until this is set, a finished speech does not reveal the play button.
        isTargetTold = true;
    }

	//! when PLAY button is clicked in the lost toss result
	public void PlayButton()
	{
		AudioManager.PlaySound_ButtonClick();
		DisablePanel(lostTossBox.gameObject, -1, 0f);
		// Waits 0.5 s so the 0.4 s slide-out finishes before the whole panel is deactivated.
		LeanTween.delayedCall(0.5f, Disable);
		GameManager.getInstance().didYouKnowPanel.Enable(1, 0.7f);
	}

	/// <summary>
	/// Places the panel 900 units off-screen (direction 1 = right, -1 = left) and slides it to the
	/// centre. Children pop in 0.3 s later, 0.03 s apart. Children that are inactive or tagged
	/// DontScale are skipped.
	/// </summary>
	public void EnablePanel(GameObject panel, int direction, float delay)
    {
        panel.SetActive(true);
        panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(900 * direction, -45);
        LeanTween.move(panel.GetComponent<RectTransform>(), new Vector2(0, -45), 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay);
        delay += 0.3f;

        foreach (RectTransform rect in panel.GetComponentsInChildren<RectTransform>())
        {
            if (rect.gameObject.tag != "DontScale" && rect.gameObject.activeInHierarchy)
            {
                DataManager.scaleElementUp(rect.gameObject, rect.transform.localScale, 1.05f, 0.8f, delay);
                delay += 0.03f;
            }
        }
    }

    public void DisablePanel(GameObject panel, int direction, float delay)
    {
        // The panel is deactivated only when the slide ends, so it stays active for delay + 0.4 s.
        LeanTween.move(panel.GetComponent<RectTransform>(), new Vector2(900 * direction, -45), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            panel.gameObject.SetActive(false);
        });
    }

	//! enable/ show the toss panel
	public void Enable()
	{
		gameObject.SetActive(true);
		tossBox.gameObject.SetActive(false);
		wonTossBox.gameObject.SetActive(false);
		choseToBatBox.gameObject.SetActive(false);
		lostTossBox.gameObject.SetActive(false);
		DataManager.setCurrentScreen(DataManager.TypeOfScreen.TossScreenGame);
		AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.tossSelect.text);
        // Each Enable must be paired with a Disable, or the handler is added again and runs once
        // per subscription.
        AndroidInterface.INSTANCE.TTScomplete += AndroidInterface_INSTANCE_TTScomplete;
    }

	//! disable/hide the toss panel
	public void Disable()
	{
        AndroidInterface.INSTANCE.TTScomplete -= AndroidInterface_INSTANCE_TTScomplete;
        gameObject.SetActive(false);
    }

    private void AndroidInterface_INSTANCE_TTScomplete(AndroidUnityData pdata)
    {
        if (isTargetTold)
        {
            print("SpeakTTS 1");
            playButton.gameObject.SetActive(true);
            DataManager.scaleElementUp(playButton.gameObject, playButton.transform.localScale, 1.05f, 0.8f, 0.1f);
        }

        print("SpeakTTS 2");
    }
}
