/*
 * Runs the splash logo animation once when the scene starts and loads the BotConnection scene 2.25
 * s later, after every tween has ended.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadPanel : MonoBehaviour {
	public RectTransform belletixLogo;
	public RectTransform triangle;
	public RectTransform glow;
	public RectTransform eIText;

	public void Start () {
		showLogoAnimation ();
		LeanTween.delayedCall (2.25f, () => {
			SceneManager.LoadScene ("BotConnection");
		});
	}

	public void showLogoAnimation()
	{
		//Belletix logo
		belletixLogo.anchoredPosition = new Vector2(0, -10);
		// A 0.01 s alpha tween makes the element transparent almost at once, so it can fade in
		// afterwards.
		LeanTween.alpha (belletixLogo, 0, 0.01f).setEase (LeanTweenType.easeInOutQuad);

		//triangle
		triangle.anchoredPosition = new Vector2(70, 30);
		LeanTween.alpha (triangle, 0, 0.01f).setEase (LeanTweenType.easeInOutQuad);

		//glow
		glow.anchoredPosition = new Vector2 (60, 250);

		//EIText
		eIText.anchoredPosition = new Vector2(0, -40);
		LeanTween.alpha (eIText, 0, 0.01f).setEase (LeanTweenType.easeInOutQuad);

		// The logo fades in and rises by 10 units from 0.75 s; the triangle, glow and text start
		// at 1.15 s, and the last tween ends at 1.85 s.
		float delay = 0.75f;

		LeanTween.alpha (belletixLogo, 1, 1f).setEase (LeanTweenType.easeInOutQuad).setDelay(delay);
		LeanTween.move (belletixLogo, new Vector2 (0, 0), 1f).setEase (LeanTweenType.easeInOutQuad).setDelay(delay);

		delay += 0.4f;

		LeanTween.alpha (triangle, 1, 0.5f).setEase (LeanTweenType.easeInOutQuad).setDelay(delay);
		LeanTween.move (triangle, new Vector2 (70, 20), .5f).setEase (LeanTweenType.easeOutQuad).setDelay(delay);

		LeanTween.move (glow, new Vector2 (60, 80), 0.5f).setEase (LeanTweenType.easeInOutQuad).setDelay(delay);

		LeanTween.alpha (eIText, 1, 0.7f).setEase (LeanTweenType.easeOutQuad).setDelay(delay);
		LeanTween.move (eIText, new Vector2 (0, -32), 0.7f).setEase (LeanTweenType.easeInOutQuad).setDelay(delay);
	}
}
