/*
 * A device entry that highlights itself when clicked and passes its robot name to the connection
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;


public class BluetoothMenuButton : MonoBehaviour {

	public Image menuIcon;
	public Text title;
	public string btnID;

	public void OnClick_MenuButton()
	{
		// The tint is applied first, as visual feedback while the update check and connect run.
		GetComponent<Image>().color = new Color32(46, 159,216,255);
		BluetoothConnectionScreen.instance.OnClick_MenuButton(btnID);
		print("Selected bot is " + btnID);
	}
}
