using UnityEngine;

public class BTCompatibility : MonoBehaviour {

	public bool Status
	{
		get
		{
			return AndroidInterface.Activity().Call<int>("getSdkVersion") >= 21;
		}
	}
}
