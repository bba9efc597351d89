/*
 * Plays a timed intro of book, title, player and ball, then slides the group off to the left and
 * opens how-to-play for the first two runs counted in PlayerPrefs, or the app bar and mode
 * selection after that. Enable schedules Disable itself and returns when that happens.
 */
using UnityEngine;

public class IntroPanel : MonoBehaviour {
	public RectTransform book, title, player, ball;
	private int tutorialShow;
	public float Enable(float delay)
	{
		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.spalsh.text);
		this.gameObject.SetActive (true);
		tutorialShow = PlayerPrefs.GetInt ("tutorial");
		// Disable leaves the book's parent at x -900, so it is put back at the origin before the
		// animation restarts.
		book.transform.parent.localPosition = Vector3.zero;
		book.anchoredPosition = new Vector2 (20f, -80f);
		book.localScale = new Vector3 (0f, 0f, 0f);

		LeanTween.delayedCall (delay, AudioManager.PlaySound_TitleMusic);

		LeanTween.move (book, new Vector2 (20f, 0f), 1f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay);
		DataManager.scaleElement (book.gameObject, Vector3.zero, new Vector3 (1f, 1f, 1f), 1f, delay);

		delay += 0.3f;
		title.anchoredPosition = new Vector2 (0f, 400f);
		LeanTween.move (title, new Vector2 (0f, 95f), 1f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay);

		delay += 0.1f;
		player.anchoredPosition = new Vector2 (800f, -40f);
		LeanTween.move (player, new Vector2 (120f, -40f), 0.9f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay);
		delay += 0.7f;
		ball.localScale = new Vector3 (1f, 0f, 1f);
		LeanTween.scaleY (ball.gameObject, 1f, 0.3f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay);
		// With delay d, the book starts at d, the title at d+0.3, the player at d+0.4 and the ball
		// at d+1.1, and Disable runs at d+2.5, the value returned.
		LeanTween.delayedCall (delay + 1.4f, Disable);
		return delay + 1.4f;
	}

	public void Disable()
	{
		LeanTween.moveLocal (book.transform.parent.gameObject, new Vector3 (-900f, 0f, 0f), 0.6f).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
			this.gameObject.SetActive(false);
		});

		// A missing key reads as 0, so counts 0 and 1 show the tutorial and store 1 and 2; from 2
		// on the count stops growing.
		if (tutorialShow < 2) {
			tutorialShow++;
			PlayerPrefs.SetInt ("tutorial", tutorialShow);
			MenuManager.getInstance ().howToPlay.init ();
			MenuManager.getInstance ().howToPlay.Enable (1, 0.3f);
		}
		else 
		{
			MenuManager.getInstance ().parentAppBar.Enable (0.3f);
			MenuManager.getInstance ().modeSelectionPanel.Enable (1, 0.3f);
		}
	}

}
