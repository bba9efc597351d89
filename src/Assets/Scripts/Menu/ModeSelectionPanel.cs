/*
 * Acts as the main menu where practice, world cup or quick play is chosen. Each button sets the
 * game mode in DataManager, locks the other two buttons, opens that mode's panel, slides this
 * panel out to the left and pulses the pressed button. Enable unlocks all three buttons and
 * records ModeSelectionMenu as the current screen. It runs the staggered child pulse and spoken
 * welcome only on this instance's first Enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectionPanel : MonoBehaviour {
	public RectTransform practiceButton, worldCupButton, quickPlayButton;
	public Button practiceButtonB, worldCupButtonB, quickPlayButtonB;
	/// <summary>
	/// Set by the first Enable and never reset, so later returns to this panel skip the pulse and
	/// greeting.
	/// </summary>
	private bool loadedOnce=false;

	public void PracticeButton()
	{
		// The other two buttons stay locked until Enable runs again, so a second mode cannot be
		// picked while the panels are moving.
		worldCupButtonB.interactable = false;
		quickPlayButtonB.interactable = false;

		DataManager.initWithGameMode (DataManager.GameMode.Practice);
		MenuManager.getInstance ().practicePanel.Enable (1, 0.1f);
		this.Disable (-1, 0f);
		AudioManager.PlaySound_ButtonClick ();
		DataManager.scaleElementUp (practiceButton.gameObject, new Vector3 (1f, 1f, 1f), 1.2f, 0.2f, 0f);
		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.practiceMode.text);
	}
	public void WorldCupButton()
	{
		practiceButtonB.interactable = false;
		quickPlayButtonB.interactable = false;

		DataManager.initWithGameMode (DataManager.GameMode.WorldCup);
		MenuManager.getInstance ().worldCupPanel.Enable (1, 0.1f);
		this.Disable (-1, 0f);
		AudioManager.PlaySound_ButtonClick ();
		DataManager.scaleElementUp (worldCupButton.gameObject, new Vector3 (1f, 1f, 1f), 1.2f, 0.2f, 0f);
		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.enterWorldCup.text);
	}

	public void QuickPlayButton()
	{
		practiceButtonB.interactable = false;
		worldCupButtonB.interactable = false;

		DataManager.initWithGameMode (DataManager.GameMode.QuickPlay);
		MenuManager.getInstance ().quickPlayPanel.Enable (1, 0.1f);
		this.Disable (-1, 0f);
		AudioManager.PlaySound_ButtonClick ();
		DataManager.scaleElementUp (quickPlayButton.gameObject, new Vector3 (1f, 1f, 1f), 1.2f, 0.2f, 0f);
		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.enterQuickPlay.text);

	}


	public void Enable(int direction, float delay)
	{
		this.gameObject.SetActive (true);
		//Interactable true
		practiceButtonB.interactable = true;
		worldCupButtonB.interactable = true;
		quickPlayButtonB.interactable = true;
		// A direction of 1 enters from x 900 on the right and -1 from the left; y stays at 9.4 in
		// both Enable and Disable.
		this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900 * direction, 9.4f);
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (0f, 9.4f), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);

		DataManager.setCurrentScreen (DataManager.TypeOfScreen.ModeSelectionMenu);

		if (!loadedOnce) {

			delay += 0.3f;
			foreach (RectTransform element in this.GetComponentsInChildren<RectTransform>()) 
				{	if (element.gameObject.tag != "DontScale" && element.gameObject.activeInHierarchy) {
						DataManager.scaleElementUp (element.gameObject, element.transform.localScale, 1.05f, 0.8f, delay);
						delay += 0.03f;
					}
				}
			loadedOnce = true;
			AndroidInterface.INSTANCE.SpeakTTS ("Welcome to Bat-ball");

		}

		// The menu expression plays on every Enable, unlike the one-time greeting above.
		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.mainMenu.text);
	}

	public void Disable(int direction, float delay)
	{
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (900 * direction, 9.4f), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete (() => {
			this.gameObject.SetActive(false);
		});
	}
}
