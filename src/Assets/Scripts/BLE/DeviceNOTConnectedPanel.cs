/*
 * Both buttons and the Escape key reload the BotConnection scene, so back and retry each restart
 * the connection flow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeviceNOTConnectedPanel : MonoBehaviour {

	public void OnClick_BackButton_DeviceNotConnected()
	{
		SceneManager.LoadScene("BotConnection");
	}

	public void OnClick_TryAgainButton_DeviceNotConnected()
	{
		SceneManager.LoadScene("BotConnection");
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnClick_BackButton_DeviceNotConnected();
		}
	}
}
