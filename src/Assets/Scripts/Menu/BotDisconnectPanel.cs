/*
 * Shows a disconnect panel whose children scale in one after another from 0.3 s, skipping the
 * panel itself, and whose close action quits the application.
 */
using UnityEngine;

public class BotDisconnectPanel : MonoBehaviour {

	float delay = 0f;

	// Use this for initialization
	void Start () {
		delay += 0.3f ;
		foreach( RectTransform element in GetComponentsInChildren<RectTransform> ()){
			if (element.gameObject.tag != "DontScale" && element.gameObject.activeInHierarchy && element.transform != gameObject.transform) {
				DataManager.scaleElementUp (element.gameObject, element.transform.localScale, 1.05f, 0.8f, delay);
				delay += 0.03f;
			}
		}
	}

	public void OnClose(){
		Application.Quit ();
	}
}
