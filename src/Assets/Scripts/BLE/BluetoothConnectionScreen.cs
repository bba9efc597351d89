using UnityEngine;
using System.Collections;
using System.IO.Ports;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class BluetoothConnectionScreen : MonoBehaviour {

	public static BluetoothConnectionScreen instance;
	public GameObject searchingDevicePanel;
	public GameObject deviceListPanel;
	public GameObject connectingPanel;
	public GameObject deviceConnectedPanel;
	public GameObject deviceNOTConnectedPanel;
	public GameObject parentalLogin;
	public GameObject enableGame;
	public GameObject mandetoryUpdate;
	public GameObject loaderScreen;

	public Animator deviceConnectedAnimationPanel;

	public GameObject bluetoothMenuButtonPrefab;
	public Transform deviceListContent;


	bool isConnectionEstablishScreen = false;
	bool isRobotMoving = false;

	string[] botNames = {"Mico-Black"};
	public string clickedBtn;

	bool flag = false;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable()
	{
		AndroidInterface.INSTANCE.Robotconnect += OnRobotConnected;
		AndroidInterface.INSTANCE.Robotdisconnect += AndroidInterface_INSTANCE_Robotdisconnect;

		AndroidInterface.INSTANCE.SpeechRecoInit += OnSpeechRecoInit;
		AndroidInterface.INSTANCE.A2DPinit += OnA2DPInit;
		AndroidInterface.INSTANCE.TTSinit += OnInitTTS;
		AndroidInterface.INSTANCE.AppUpdate += AndroidInterface_INSTANCE_AppUpdate;

	}

	void AndroidInterface_INSTANCE_AppUpdate (AndroidUnityData audata)
	{
		loaderScreen.SetActive(false);
		try
		{
			if(audata.status)
			{
				mandetoryUpdate.SetActive(true);
			}
			else
			{
				mandetoryUpdate.SetActive(false);
				StartCoroutine(Start_ConnectingToRobotProcess(clickedBtn));
			}
		}
		catch(Exception e )
		{
			mandetoryUpdate.SetActive(false);
			StartCoroutine(Start_ConnectingToRobotProcess(clickedBtn));
		}
	}

	void OnGetUserInfo (SimpleJSON.JSONNode response ,string error)
	{
		print(response.ToString());
		
		UserGames info = JsonUtility.FromJson<UserGames>(response.ToString());

		int index = UserManager.sharedInstance.USER.userGames.game.FindIndex(f => f.gameName.Trim() == AndroidInterface.INSTANCE.gameName);
		if(System.Convert.ToDouble(info.game[index].GameVersion) > System.Convert.ToDouble(Application.version))
		{
			mandetoryUpdate.SetActive(true);
		}
	}

	void OnDisable()
	{
		AndroidInterface.INSTANCE.Robotconnect -= OnRobotConnected;
		AndroidInterface.INSTANCE.Robotdisconnect -= AndroidInterface_INSTANCE_Robotdisconnect;

		AndroidInterface.INSTANCE.SpeechRecoInit -= OnSpeechRecoInit;
		AndroidInterface.INSTANCE.A2DPinit -= OnA2DPInit;
		AndroidInterface.INSTANCE.TTSinit -= OnInitTTS;
		AndroidInterface.INSTANCE.AppUpdate -= AndroidInterface_INSTANCE_AppUpdate;
	}

	void Start ()
	{
		int checkLogin = AndroidInterface.INSTANCE.CheckLoginStatus();
		print("loggin status is " + checkLogin);

		if(checkLogin == 0 || UserManager.sharedInstance.USER.username == string.Empty)
		{
			parentalLogin.SetActive(true);
		}
		else
		{
			searchingDevicePanel.SetActive(true);
			StartCoroutine(ShowDeviceListPanel());
		}
	}

	
	public void On_RecieveDeviceList()
	{
		print("Device List panel " + deviceListPanel);
		deviceListPanel.SetActive(true);

		searchingDevicePanel.SetActive(false);

		BTCompatibility bTCompatibility = deviceListPanel.GetComponent<BluetoothDeviceListPanel>().mBTCompatibility;
		
		ClearDeviceList();

		if(AndroidInterface.INSTANCE.botsList.Count == 1 && AndroidInterface.INSTANCE.botsList[0] == "No devices have been paired")
		{
			print("Instantiating 1" + bluetoothMenuButtonPrefab.name);
			GameObject newitem = Instantiate(bluetoothMenuButtonPrefab, Vector3.zero,Quaternion.identity);
			newitem.transform.SetParent(deviceListContent,false);
			BluetoothMenuButton buttonscript = newitem.GetComponent<BluetoothMenuButton>();
			buttonscript.title.text = AndroidInterface.INSTANCE.botsList[0];
			buttonscript.btnID = buttonscript.title.text;
			newitem.GetComponent<Button>().enabled = false;
		}
		else
		{
			for(int i = 0; i < AndroidInterface.INSTANCE.botsList.Count; i++)
			{
				print("Instantiating 2" + bluetoothMenuButtonPrefab.name);
				GameObject newitem = Instantiate(bluetoothMenuButtonPrefab, Vector3.zero,Quaternion.identity);
				newitem.transform.SetParent(deviceListContent,false);
				BluetoothMenuButton buttonscript = newitem.GetComponent<BluetoothMenuButton>();
				buttonscript.title.text = AndroidInterface.INSTANCE.botsList[i];
				buttonscript.btnID = buttonscript.title.text;
			}
		}


	if(AndroidInterface.INSTANCE.botsList.Count == 1 && AndroidInterface.INSTANCE.botsList[0] != "No devices have been paired" && bTCompatibility.Status && BTInfo.INSTANCE.ShouldRetry())
	{
			OnClick_MenuButton(AndroidInterface.INSTANCE.botsList[0]);
		}
	}

	public void On_ConnectionEstablished()
	{
		isConnectionEstablishScreen = true;

		if(deviceConnectedPanel == null)
		{
			GameObject deviceConnectedPanelPrefab = (GameObject) Resources.Load("DeviceConnectedPanel");
			GameObject newitem = Instantiate(deviceConnectedPanelPrefab, deviceConnectedPanelPrefab.transform.position,Quaternion.identity);
			newitem.transform.SetParent(transform,false);
			newitem.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			deviceConnectedPanel = newitem;
			connectingPanel.SetActive(false);
		}
		else
		{
			deviceConnectedPanel.SetActive(true);
			connectingPanel.SetActive(false);
		}
		
		deviceConnectedAnimationPanel = deviceConnectedPanel.GetComponentInChildren<Animator>();
		StartCoroutine(OnClick_NextButton_DeviceConnected());
	}

	public void On_ConnectionFailed()
	{
		if(deviceNOTConnectedPanel == null)
		{
			GameObject deviceNOTConnectedPanelPrefab = (GameObject) Resources.Load("DeviceNOTConnectedPanel");
			GameObject newitem = Instantiate(deviceNOTConnectedPanelPrefab, deviceNOTConnectedPanelPrefab.transform.position,Quaternion.identity);
			newitem.transform.SetParent(transform,false);
			newitem.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			deviceNOTConnectedPanel = newitem;
		}
		else
		{
			deviceNOTConnectedPanel.SetActive(true);
		}
	}

	public void ClearDeviceList()
	{
		for(int i = 0; i < deviceListContent.childCount; i++)
		{
			Destroy(deviceListContent.GetChild(i).gameObject);
		}
	}

	#region// Communication with Robot

	public void OnClick_MenuButton(string btnID)
	{
		loaderScreen.SetActive(true);
		clickedBtn = btnID;
		AndroidInterface.INSTANCE.CheckForUpdate(btnID);
	}

	IEnumerator Start_ConnectingToRobotProcess(string btnID)
	{
		yield return new WaitForSeconds(0.1f);

		if(connectingPanel == null)
		{
			GameObject connectingPanelPrefab = (GameObject) Resources.Load("ConnectingPanel");
			GameObject newitem = Instantiate(connectingPanelPrefab, connectingPanelPrefab.transform.position,Quaternion.identity);
			newitem.transform.SetParent(transform,false);
			newitem.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			connectingPanel = newitem;
			Destroy(deviceListPanel);
		}	
		else
		{
			connectingPanel.SetActive(true);
		}

		deviceListPanel.SetActive(false);
		
		AndroidInterface.INSTANCE.RobotConnect(btnID);
	}

	public void OnClick_BackButton_DeviceConnected()
	{
		if(!isRobotMoving)
		{
			isConnectionEstablishScreen = false;
			deviceConnectedPanel.SetActive(false);
		}
	}

	public void OnClick_BackButton_DeviceNOTConnected()
	{
		deviceNOTConnectedPanel.SetActive(false);
	}

	public void OnClick_TryAgainButton_DeviceNOTConnected()
	{
		connectingPanel.SetActive(true);
		StartCoroutine(Start_ConnectingToRobotProcess(clickedBtn));
		deviceNOTConnectedPanel.SetActive(false);
	}


	public void OnClickOkExit()
	{
		Application.Quit();
	}
	public void OnClick_RefreshDeviceListButton()
	{
	}

	public void OnExit()
	{
		Application.Quit();
	}

	public void GameUpdate()
	{
#if UNITY_EDITOR
		
#else
		Application.Quit();
#endif
	}

	IEnumerator ShowRobotConnectedPanel()
	{
		yield return new WaitForSeconds(0.5f);
		
		Resources.UnloadUnusedAssets();
		
		yield return null;

		On_ConnectionEstablished();
	}

	IEnumerator ShowDeviceListPanel()
	{
		yield return new WaitForSeconds(5f);
		
		On_RecieveDeviceList();
	}
	
	IEnumerator On_DeviceConnectedAnimationFinish()
	{
		yield return new WaitForSeconds(0.5f);
		
		isRobotMoving 		= false;
		deviceConnectedAnimationPanel.enabled   = false;

		SceneManager.LoadScene("MenuScene");
	}
	
	IEnumerator On_DeviceConnectedAnimationFinish_VerifyRobot()
	{
		yield return new WaitForSeconds(0.5f);
		
		deviceConnectedAnimationPanel.enabled = false;
		gameObject.SetActive(false);
	}
	
	IEnumerator OnClick_NextButton_DeviceConnected()
	{		
		yield return new WaitForSeconds(1.8f);
		
		if(isConnectionEstablishScreen)
		{
			isRobotMoving = true;
			
			LeanTween.moveLocalX (deviceConnectedAnimationPanel.gameObject, 800, 0.6f).setEase(LeanTweenType.linear);		
			StartCoroutine(On_DeviceConnectedAnimationFinish());
		}
	}
	#endregion
	
	
	#region// Events
	void OnRobotConnected(AndroidUnityData audata)
	{
		if(audata.status)
		{
			StartCoroutine(PlayExpr());
		}
		else
		{
			On_ConnectionFailed();
		}
	}

	void AndroidInterface_INSTANCE_Robotdisconnect ()
	{
		On_ConnectionFailed();
	}

	void OnInitTTS()
	{
		StartCoroutine(ShowRobotConnectedPanel());
	}

	void OnSpeechRecoInit ()
	{
		
	}
	
	void OnA2DPInit(AndroidUnityData audata)
	{
		if(!audata.status)
		{
			AndroidInterface_INSTANCE_Robotdisconnect ();
		}
	}

	void OnGetUserData ()
	{

	}


	#endregion
	
	#region Miscelleneous
	IEnumerator PlayExpr()
	{
		yield return new WaitForSeconds(0.5f);
	}
	#endregion


}
