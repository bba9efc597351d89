/*
 * Shows the chase target before play: runs, overs and which team to beat. init fills the texts
 * from DataManager and GameManager, and Enable and Disable slide the panel in from above and back
 * out.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetPanel : MonoBehaviour {
    
    public Text targetRunsText, targetOversText, objectiveText;
    bool loadedOnce = false;

	public void init()
	{
		targetRunsText.text = "" + DataManager.getTargetScore();
        // Integer division drops part-overs: 30 balls show 5 overs, and 32 balls also show 5.
        targetOversText.text = (DataManager.getTargetBalls() / 6) + " overs";
        objectiveText.text = "Defeat " + GameManager.opponentTeamName;
    }

    public void Enable(float delay)
    {
        if (delay == -1)
        {
            this.gameObject.SetActive(true);
            return;
        }

        this.gameObject.SetActive(true);
        this.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 200);
        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(0, -22), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay);

    }

    public void Disable(float delay)
    {
        if (delay == -1)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // The exit target x = 20 differs from the entry start x = 0.
        LeanTween.move(this.GetComponent<RectTransform>(), new Vector2(20, 200), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
