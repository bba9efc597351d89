/*
 * Confirmation panel for leaving the game. Enable slides it in, marks the exit screen as current
 * and plays the quit expression through the Android bridge; OnYes shuts the game down and OnNo
 * returns to mode selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitPanel : MonoBehaviour {

	private bool loadedOnce = false;

	public Button yesButton;
	public Button noButton;
	void init(){

	}

	public void Enable(int direction, float delay)
	{
		gameObject.SetActive (true);
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900 * direction , 9.4f);

		DataManager.setCurrentScreen (DataManager.TypeOfScreen.ExitScreen);

		LeanTween.move(GetComponent<RectTransform> (), new Vector2 (0, 9.4f), 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay);

		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.quitGame.text);

		// The children's scale-in animation runs only on the first showing; later showings just
		// slide.
		if (!loadedOnce) {

			delay += 0.3f;
			foreach (RectTransform element in GetComponentsInChildren<RectTransform> ()) {
				if (element.gameObject.tag != "DontScale" && element.gameObject.activeInHierarchy) {
					DataManager.scaleElementUp (element.gameObject, element.transform.localScale, 1.05f, 0.8f, delay);
					delay += 0.03f;
				}
			}
			loadedOnce = true;
		}
	}

	public void Disable(int direction, float delay)
	{
		LeanTween.move(GetComponent<RectTransform> (), new Vector2 (900*direction, 9.4f), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete ( ()=>{
			gameObject.SetActive (false);
		}) ;

	}

	public void OnYes(){

		AudioManager.PlaySound_ButtonClick ();

		// Both buttons are locked so no second choice can be made during the one-second wait
		// before quitting.
		yesButton.interactable = false;
		noButton.interactable = false;

		AndroidInterface.INSTANCE.SpeakTTS ("Come back soon.");
		AndroidInterface.INSTANCE.AtGameExit ();
		// Invoke finds Quit by name, so renaming that method breaks the exit.
		Invoke ("Quit", 1f);
	}

	private void Quit()
	{
		Application.Quit ();

	}

	public void OnNo(){

		AudioManager.PlaySound_ButtonClick ();

		Disable (-1, 0);
		MenuManager.getInstance ().modeSelectionPanel.Enable (1, 0.1f);
	}
}
