/*
 * Has no members, so it adds no behaviour to its object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeviceConnectedPanel : MonoBehaviour {

}
