/*
 * Scoreboard strip for the current over, holding one text slot per ball plus both teams' short
 * names and flags. init clears the slots and resets the ball counter, and assignScore then fills
 * the slots in order. Enable and Disable slide the strip between y=300 and y=0, with -1 meaning an
 * instant switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentOverPanel : MonoBehaviour 
{


	public Text[] ballsText;
	private int currentBallNo;

	public Text playerTeamText;
	public Text opponentTeamText;

	public Image playerTeamFlag;
	public Image opponentTeamFlag;

	private bool loadedOnce;

	public void init()
	{
		currentBallNo = 0;
		for (int i =0 ; i<ballsText.Length; i++) {
			ballsText[i].text = string.Empty;
		}

		playerTeamText.text = DataManager.getShortName (DataManager.getPlayerTeam());
		opponentTeamText.text = DataManager.getShortName (DataManager.getOpponentTeam());
		
		playerTeamFlag.sprite = DataManager.getTeamFlag (DataManager.getPlayerTeam());
		opponentTeamFlag.sprite = DataManager.getTeamFlag (DataManager.getOpponentTeam());
	}
	
	/// <summary>
	/// Writes into the next free slot, so init must run between overs. ballsText needs at least as
	/// many entries as calls made since init, or the index runs past the array.
	/// </summary>
	public void assignScore(string score)
	{
		ballsText [currentBallNo].text = score;
		currentBallNo++;
	}


	/// <summary>
	/// Starts 300 units above its resting place and drops to y=0 over 0.4s after the given delay.
	/// </summary>
	public void Enable(float delay)
	{
		if (delay == -1) 
		{
			gameObject.SetActive(true);
			return;
		}
		
		gameObject.SetActive(true);
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 300);
		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (0, 0), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay);
	}

	public void Disable(float delay)
	{
		if (delay == -1) 
		{
			gameObject.SetActive (false);
			return;
		}
		
		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (0, 300), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete ( () => 
		                                                                                                                                              {
			gameObject.SetActive (false);
		}
		);
	}

}
