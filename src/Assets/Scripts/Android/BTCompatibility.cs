using UnityEngine;

public class BTCompatibility : MonoBehaviour {

	public bool Status
	{
		get
		{
			return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<int>("getSdkVersion") >= 21;
		}
	}
}
