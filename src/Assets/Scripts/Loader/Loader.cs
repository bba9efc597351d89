/*
 * Spins two loader icons in opposite directions at loaderRotationSpeed degrees per second, scaled
 * by frame time.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	public RectTransform loaderIcon;
	public RectTransform loaderIconIn;

	public GameObject textMsg;

	public float loaderRotationSpeed = 10;
	
	// Update is called once per frame
	void Update () {
		loaderIcon.Rotate(0, 0, -Time.deltaTime * loaderRotationSpeed);
		loaderIconIn.Rotate(0, 0, Time.deltaTime * loaderRotationSpeed);
	}
}
