using UnityEngine;

public class BTCompatibility : MonoBehaviour {

	public bool Status
	{
		get
		{
			using(AndroidJavaObject activity = AndroidInterface.Activity()) return activity.Call<int>("getSdkVersion") >= 21;
		}
	}
}
