/*
 * Break panel that shows two randomly chosen game promotions. Enable activates it, plays the
 * tea-time expression, picks the promotions and, unless the delay is -1, slides in from the right
 * and pops each child in turn. ContinueButton slides the panel out to the left and brings up the
 * play screen with its page flipping.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommercialPanel : MonoBehaviour 
{

	public Text titleText;
	public Text game1Text;
	public Text game2Text;

	public Image game1;
	public Image game2;

	public Sprite[] commercialGames;

	public void ContinueButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		Disable (0);
		//show play screen 
		GameManager.getInstance().EnablePlayScreen(0.3f);
		GameManager.getInstance().playGamePanel.startFlipping ();
	}

	/// <summary>
	/// A delay of -1 means show instantly with no motion. Otherwise children pop starting 0.2s
	/// after the slide begins, each 0.03s after the one before.
	/// </summary>
	public void Enable(float delay)
	{
		gameObject.SetActive (true);
		AndroidInterface.INSTANCE.ExpressionPlay (Expressions.Instance.teaTime.text);
		SetCommercials ();
		if (delay == -1) 
		{
			return;
		}

		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, 5f);
		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (0, 5), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);
		delay += 0.2f;

		foreach (RectTransform obj in GetComponentsInChildren<RectTransform>()) {

			if(obj.gameObject.tag != "DontScale" && obj.gameObject.activeInHierarchy)
			{
				DataManager.scaleElementUp(obj.gameObject,obj.transform.localScale,1.05f,0.8f,delay);
				delay+=0.03f;
			}
		}
	}

	private void SetCommercials()
	{
		// Integer Random.Range excludes its maximum, so the first slot gets index 0 or 1 and the
		// second gets 2 or 3. commercialGames therefore needs at least four sprites, and their
		// names become the captions.
		int game1Index = Random.Range (0, 2);
		int game2Index = Random.Range (2, 4);

		game1.overrideSprite = commercialGames [game1Index];
		game2.overrideSprite = commercialGames [game2Index];

		game1Text.text = commercialGames [game1Index].name;
		game2Text.text = commercialGames [game2Index].name;
	}


	/// <summary>
	/// -1 hides at once; otherwise the panel slides to x=-900 and is deactivated when the move
	/// completes.
	/// </summary>
	public void Disable(float delay)
	{
		if (delay == -1) 
		{
			gameObject.SetActive (false);
			return;
		}

		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (-900, 5), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete ( () => 
		                                                                                                                                                         {
			gameObject.SetActive (false);
		}
		);
	}


}
