/*
 * Lets the user rescan for robots: it starts a scan, waits, then has BluetoothConnectionScreen
 * rebuild the device buttons from AndroidInterface.botsList.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BluetoothDeviceListPanel : MonoBehaviour {

	public Transform content;
	public GameObject backButton;
	public GameObject loadingText;
	/// <summary>
	/// BluetoothConnectionScreen reads this Status to decide whether to auto-connect when only one
	/// robot is listed.
	/// </summary>
	public BTCompatibility mBTCompatibility;
	public bool isAndroid;

	void OnEnable()
	{
	}

	void Start()
	{
	}

	public void OnClick_RefreshDeviceListButton()
	{
		BluetoothConnectionScreen.instance.ClearDeviceList();
		StartCoroutine(ShowDeviceListPanel());
	}

	public void OnClick_BackButton()
	{
	}

	void OnexitApp()
	{
		Application.Quit();
	}

	IEnumerator ShowDeviceListPanel()
	{
		// The 2 s wait gives the scan time to fill botsList before the list is rebuilt.
		AndroidInterface.INSTANCE.FindRobots();
		yield return new WaitForSeconds(2f);
		
		BluetoothConnectionScreen.instance.On_RecieveDeviceList();
	}	
}
