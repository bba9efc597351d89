/*
 * Handles the in-match pause overlay. Enable titles it with both team names, slides it in from the
 * left and pops its children. ResumeButton hides it, resumes every LeanTween tween and restarts
 * the page-flip coroutine after a short wait. QuitToMenu drops the match and loads the menu's mode
 * selection screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePanel : MonoBehaviour {

	public Text titleText;


	public void ResumeButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		GameManager.getInstance().EnablePlayScreen(0.2f);
		// The flip restarts 0.8s later, and only if the play panel is active by then, because
		// StartPageFlip checks activeSelf.
		LeanTween.delayedCall(0.8f, () => {
			GameManager.getInstance().playGamePanel.StartPageFlip();
		});
		Disable (0f);
		LeanTween.resumeAll ();
	}

	public void QuitToMenu()
	{
		AudioManager.PlaySound_ButtonClick ();
		// Set before the load so the menu scene opens on mode selection.
		DataManager.loadToScreen = DataManager.TypeOfScreen.ModeSelectionMenu;
		SceneManager.LoadScene("MenuScene");
		LeanTween.cancelAll ();
	}

	public void Enable(float delay)
	{
		titleText.text = GameManager.playerTeamName + " vs " + GameManager.opponentTeamName;

		this.gameObject.SetActive(true);
        if (delay == -1) return;

        // The panel enters and leaves on the same left side, at x = -900.
        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(-900, -45);
		LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, -45), 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay);
		delay += 0.2f;
        foreach (RectTransform rt in this.GetComponentsInChildren<RectTransform>())
        {
            if (rt.gameObject.tag != "DontScale" && rt.gameObject.activeInHierarchy)
            {
                DataManager.scaleElementUp(rt.gameObject, rt.transform.localScale, 1.05f, 0.8f, delay);
                delay += 0.03f;
            }
        }

        AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.pausePanel.text);

    }

    public void Disable(float delay)
    {
        if (delay == -1)
        {
            this.gameObject.SetActive(false);
            return;
        }

		LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(-900, -45), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
