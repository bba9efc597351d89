/*
 * Shows one animated player pose for a ball outcome and tints the uniform images with team
 * colours. init activates the object and colours both image sets, and showCharacter hides every
 * pose before activating the one matching the outcome. Each pose is slid across the screen by
 * MovePlayer. Every outcome except Empty also fades the canvas in, hides the flipping book and
 * moves the result text aside, while Empty only shifts that text to a different spot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour 
{
	public enum Type
	{
		OneRun,
		TwoRuns,
		ThreeRuns,
		FourRuns,
		SixRuns,
		DotBall,
		LegBye,
		NoBall,
		Out,
		WideBall,
		Empty
	}

	public RectTransform player_OneRun;
	public RectTransform player_TwoRuns;
	public RectTransform player_ThreeRuns;
	public RectTransform player_FourRuns;
	public RectTransform player_SixRuns;
	public RectTransform player_DotBall;
	public RectTransform player_LegBye;
	public RectTransform player_NoBall;
	public RectTransform player_Out;
	public RectTransform player_WideBall;
	public Image[] color1Images;
	public Image[] color2Images;


	
	/// <summary>
	/// Images whose parent is named Player_NoBall take the opponent team's colours instead of the
	/// given team's, so the no-ball pose is drawn in the other side's uniform.
	/// </summary>
	public void init(DataManager.Team team)
	{
		gameObject.SetActive (true);

		foreach (Image image in color1Images) {
			if(image.transform.parent.name == "Player_NoBall")
			{
				image.color = DataManager.getTeamColor_Uniform_1(DataManager.getInstance().OPPONENT_TEAM);
			}
			else
			{
				image.color = DataManager.getTeamColor_Uniform_1(team);
			}
		}
		
		// Same rule as the first loop, applied to the second uniform colour.
		foreach (Image image in color2Images) {
			if(image.transform.parent.name == "Player_NoBall")
			{
				image.color = DataManager.getTeamColor_Uniform_2(DataManager.getInstance().OPPONENT_TEAM);
			}
			else
			{
				image.color = DataManager.getTeamColor_Uniform_2(team);
			}
		}
	}
	
	/// <summary>
	/// All ten poses are switched off first, so at most one stays visible even when outcomes follow
	/// quickly.
	/// </summary>
	public void showCharacter(Type characterType)
	{
		player_OneRun.gameObject.SetActive(false);
		player_TwoRuns.gameObject.SetActive(false);
		player_ThreeRuns.gameObject.SetActive(false);
		player_FourRuns.gameObject.SetActive(false);
		player_SixRuns.gameObject.SetActive(false);
		player_DotBall.gameObject.SetActive(false);
		player_LegBye.gameObject.SetActive(false);
		player_NoBall.gameObject.SetActive(false);
		player_Out.gameObject.SetActive(false);
		player_WideBall.gameObject.SetActive(false);

		if(characterType == Type.OneRun)
		{
			player_OneRun.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.TwoRuns)
		{
			player_TwoRuns.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.ThreeRuns)
		{
			player_ThreeRuns.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.FourRuns)
		{
			player_FourRuns.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.SixRuns)
		{
			player_SixRuns.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.DotBall)
		{
			player_DotBall.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.LegBye)
		{
			player_LegBye.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.NoBall)
		{
			player_NoBall.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.Out)
		{
			player_Out.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.WideBall)
		{
			player_WideBall.gameObject.SetActive(true);
			MovePlayer();
		}
		else if(characterType == Type.Empty)
		{
			// Empty activates no pose and only moves the result text's parent to (-110,-30).
			LeanTween.move(GameManager.getInstance().playGamePanel.resultText.transform.parent.GetComponent<RectTransform>(), new Vector2(-110,-30), 0.2f).setEase(LeanTweenType.easeInOutQuad);
		}

		// The result text's parent goes to (-130,-120) here, while Empty puts it at (-110,-30), so
		// the two placements alternate with the outcome type.
		if (characterType != Type.Empty) {
			LeanTween.alphaCanvas(this.gameObject.GetComponent<CanvasGroup>(), 1, 0.2f).setEase(LeanTweenType.easeInOutQuad);
			GameManager.getInstance().flippingBook.gameObject.SetActive(false);
			LeanTween.move(GameManager.getInstance().playGamePanel.resultText.transform.parent.GetComponent<RectTransform>(), new Vector2(-130,-120), 0.2f).setEase(LeanTweenType.easeInOutQuad);
		}
	}

	/// <summary>
	/// Timeline: the object jumps to x=700 and slides to x=5 over 0.3s after a 0.1s delay. It then
	/// holds for 1s and slides off to x=-600 over 0.3s, about 1.7s in all, with y kept at 24.
	/// </summary>
	public void MovePlayer()
	{
		GetComponent<RectTransform> ().anchoredPosition = new Vector2(700f, 24f);
		LeanTween.move(GetComponent<RectTransform> (),new Vector2(5f,24f),0.3f).setEase(LeanTweenType.easeOutSine).setDelay(0.1f).setOnComplete( ()  => 
		{
			LeanTween.delayedCall(1f,()=>
			                      {
			LeanTween.move(GetComponent<RectTransform> (),new Vector2(-600f,24f),0.3f).setEase(LeanTweenType.easeInSine);
			}
			);
		}
		);
	}


}
