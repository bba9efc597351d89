using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Control for the post-game panel
/// </summary>
public class WorldCupCompletePanel : MonoBehaviour 
{
	//! text for the top messages
	public Text titleText;
	//! image for the flag
	public Image flagImage;
	//! text for the team name
	public Text teamNameText;

	//! felicitate player for finishing the world cup and displays the player's team
	public void init(string message)
	{
		titleText.text = message; 

		teamNameText.text = DataManager.getTeamName(WorldCupManager.playerTeam);
		flagImage.sprite = DataManager.getTeamFlag(WorldCupManager.playerTeam);
	}

	//! when the continue button is pressed
	public void ContinueButton()
	{
		AudioManager.PlaySound_ButtonClick();
		// The flag is cleared before the scene load, so the next menu visit sees no world cup in
		// progress.
		PlayerPrefs.SetInt("IsWorldCupInProgress", 0);

		DataManager.loadToScreen = DataManager.TypeOfScreen.ModeSelectionMenu;
		SceneManager.LoadScene("MenuScene");
		// Cancels every running tween, so none outlives this scene's objects.
		LeanTween.cancelAll ();
		AudioManager.StopSound_AmbientSounds ();
	}

	public void Enable(float delay)
    {
        gameObject.SetActive(true);

        // A delay of -1 shows the panel in place with no slide or scaling.
        if(delay == -1)
        {
            return;
        }

        GetComponent<RectTransform>().anchoredPosition = new Vector2(900, -12.8f);
        LeanTween.move(GetComponent<RectTransform>(), new Vector2(0, -12.8f), 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay);
        // Child scaling starts 0.2 s after the slide begins, then 0.03 s apart per child.
        delay += 0.2f;
        
        foreach (RectTransform rect in GetComponentsInChildren<RectTransform>())
        {
            if (rect.gameObject.tag != "DontScale" && rect.gameObject.activeInHierarchy)
            {
                DataManager.scaleElementUp(rect.gameObject, rect.transform.localScale, 1.05f, 0.8f, delay);
                delay += 0.03f;
            }
        }
    }

    public void Disable(float delay)
    {
        // A delay of -1 hides the panel at once, without the slide.
        if (delay == -1)
        {
            gameObject.SetActive(false);
            return;
        }

        LeanTween.move(GetComponent<RectTransform>(), new Vector2(-900, -12.8f), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
