/*
 * Shows the how-to-play panel by sliding it in sideways and pulsing its children one after
 * another, then on Back slides it out and brings in the menu panel that matches the screen
 * recorded in DataManager. Enable and Disable move the panel's anchored x between 900 times
 * direction and 0, at a fixed y of 53.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour {
	public void init(){
	}

	public void Enable(int direction, float delay)
	{
		init ();
		this.gameObject.SetActive (true);

		if (MenuManager.getInstance ().achievementsPanel.gameObject.activeSelf) {
			MenuManager.getInstance ().achievementsPanel.Disable (-1, 0f);
		}
			
		this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900 * direction, 53f);
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (0f, 53f), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);


		// Children pulse from delay plus 0.3 s, each 0.03 s after the one before, so with delay
		// 0.3 the first starts at 0.6 s and the second at 0.63 s; children tagged DontScale or
		// inactive take no slot.
		delay += 0.3f;
		foreach (RectTransform element in this.GetComponentsInChildren<RectTransform>()) 
		{	if (element.gameObject.tag != "DontScale" && element.gameObject.activeInHierarchy) {
				DataManager.scaleElementUp (element.gameObject, element.transform.localScale, 1.05f, 0.8f, delay);
				delay += 0.03f;
			}
		}
	}

	public void Disable(int direction, float delay)
	{
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2 (900 * direction, 53f), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete (() => {
			this.gameObject.SetActive(false);
		});
	}

	public void BackButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		print (DataManager.getCurrentScreen());
		this.Disable (-1, 0f);
		MenuManager.getInstance ().backAtMenu.Disable ();

		// Enable never changes the recorded screen, so this goes back to the screen that was
		// current when the panel opened; Intro also brings in the app bar, which IntroPanel shows
		// only when it skips this panel.
		if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.ModeSelectionMenu || DataManager.getCurrentScreen () == DataManager.TypeOfScreen.Intro)
		{	if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.Intro) {
				MenuManager.getInstance ().parentAppBar.Enable (0.3f);
			}
			MenuManager.getInstance ().modeSelectionPanel.Enable (1, 0.3f);
		}
		else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.PracticeMenu)
		{
			MenuManager.getInstance ().practicePanel.Enable (1, 0.3f);
		}

		else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.WorldCupMenu)
		{
			MenuManager.getInstance ().worldCupPanel.Enable (1, 0.3f);
		}
		else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.QuickPlayMenu)
		{
			MenuManager.getInstance ().quickPlayPanel.Enable (1, 0.3f);
		}
	}
}
