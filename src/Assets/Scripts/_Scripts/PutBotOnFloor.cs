/*
 * Slides this panel in from the right with an overshoot and speaks a prompt through
 * text-to-speech. Continue slides the panel out to the left and deactivates it when that tween
 * ends. It starts flipping on the play panel at once, without waiting for the slide to finish.
 */
using UnityEngine;

public class PutBotOnFloor : MonoBehaviour {

	public void Enable()
	{
		this.gameObject.SetActive (true);
		this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, 9.4f);
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (0, 9.4f), 0.4f).setEase (LeanTweenType.easeOutBack);
		AndroidInterface.INSTANCE.SpeakTTS ("Please put me on the floor.");
	}

	public void ContinueButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (-900f, 9.4f), 0.4f).setEase (LeanTweenType.easeInOutQuad).setOnComplete (() => {
			this.gameObject.SetActive (false);
		});
		GameManager.getInstance ().playGamePanel.startFlipping ();
	}
}
