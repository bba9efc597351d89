/*
 * Posts form fields to a path under the activity's base URL as a coroutine, then hands the parsed
 * JSON reply to the callback.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class WSHelper {

	public static WSHelper sharedInstance = new WSHelper();

	public IEnumerator getResponseFromURl(string path, Dictionary<string, object> fields, Action<JSONNode, string> callback)
	{
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, object> field in fields)
		{
			// Each value is sent as its ToString text.
			form.AddField(field.Key, field.Value.ToString());
		}

		using(UnityWebRequest request = UnityWebRequest.Post(AndroidInterface.INSTANCE.getBaseURL() + path, form))
		{
			yield return request.SendWebRequest();

			if(request.error != null)
			{
				Debug.Log(path + " " + request.error);
				// On a request error the callback gets an empty JSON object plus the error text.
				// Callers therefore test the string, not the node, which is never null.
				callback(JSON.Parse("{}"), request.error);
			}
			else
			{
				callback(JSON.Parse(request.downloadHandler.text), null);
			}
		}
	}
}
