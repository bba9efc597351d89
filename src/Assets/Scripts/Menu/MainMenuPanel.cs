/*
 * Has no members, so it adds no behaviour to its GameObject.
 */
using UnityEngine;

public class MainMenuPanel : MonoBehaviour {
}
