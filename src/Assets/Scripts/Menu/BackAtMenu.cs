/*
 * Handles the Escape key, which is the back button on Android. On the mode selection screen it
 * opens the exit panel. On a mode's submenu it hides that panel and shows mode selection again. A
 * branch runs only when DataManager's current screen and the panel's active state both match. Each
 * handled press blocks further handling for half a second, so presses during a panel transition
 * are ignored.
 */
using UnityEngine;

public class BackAtMenu : MonoBehaviour {

	private bool isDisabled = false;

	void Update ()
	{
		if (isDisabled || !Input.GetKeyDown (KeyCode.Escape)) {
			return;
		}

		MenuManager menu = MenuManager.getInstance ();
		if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.ModeSelectionMenu && menu.modeSelectionPanel.gameObject.activeSelf) {
			AudioManager.PlaySound_ButtonClick ();
			Disable ();
			menu.showExitPanel ();
		}
		else if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.PracticeMenu && menu.practicePanel.gameObject.activeSelf) {
			menu.practicePanel.Disable (1, 0f);
			BackToModeSelection ();
		}
		else if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.WorldCupMenu && menu.worldCupPanel.gameObject.activeSelf) {
			menu.worldCupPanel.Disable (1, 0f);
			BackToModeSelection ();
		}
		else if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.QuickPlayMenu && menu.quickPlayPanel.gameObject.activeSelf) {
			menu.quickPlayPanel.Disable (1, 0f);
			BackToModeSelection ();
		}
	}

	void BackToModeSelection()
	{
		AudioManager.PlaySound_ButtonClick ();
		Disable ();
		MenuManager.getInstance ().modeSelectionPanel.Enable (-1, 0.1f);
	}

	public void Disable()
	{
		isDisabled = true;
		// Invoke calls Enable by name, so renaming Enable would silently stop re-enabling.
		Invoke ("Enable", 0.5f);
	}

	void Enable()
	{
		isDisabled = false;
	}
}
