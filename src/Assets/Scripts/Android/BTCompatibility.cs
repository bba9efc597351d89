/*
 * Reports true when the activity's Android SDK level is 21 or higher.
 */
using UnityEngine;

public class BTCompatibility : MonoBehaviour {

	public bool Status
	{
		get
		{
			return AndroidInterface.Call<int>("getSdkVersion") >= 21;
		}
	}
}
