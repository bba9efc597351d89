/*
 * Slides the top bar down into place from 60 units above and back up again; Disable leaves the bar
 * active, and Enable returns 1 whatever the delay.
 */
using UnityEngine;

public class ParentAppBar : MonoBehaviour {

	public float Enable(float delay)
	{
		this.gameObject.SetActive (true);
		this.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 60f);
		LeanTween.move (this.GetComponent<RectTransform>(), Vector2.zero, 0.5f).setDelay(delay).setEase (LeanTweenType.easeInOutQuad);
		return 1f;
	}

	public void Disable(float delay)
	{
		LeanTween.move (this.GetComponent<RectTransform> (), new Vector2(0,60), 0.3f).setDelay(delay).setEase (LeanTweenType.easeInOutQuad);
	}
}
