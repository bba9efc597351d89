using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A single row filled in by AchievementsPanel; it holds no logic.
/// </summary>
public class SingleAchievementPanel : MonoBehaviour {
	public Text nameText, descriptionText;
	public Image statusIcon;
}
