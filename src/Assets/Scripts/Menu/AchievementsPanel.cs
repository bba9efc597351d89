/*
 * Builds one row per achievement from a prefab, with achieved ones first, and slides the panel in
 * and out of the menu. init sizes the container, orders indices through SortAchievements, clones
 * the prefab for each index and then destroys the prefab. The acheived order is shared by init and
 * UpdateStatusIcons. Enable reruns UpdateStatusIcons on each showing, so icon colours follow the
 * current status while the row order stays as first built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsPanel : MonoBehaviour {

	public SingleAchievementPanel[] singleAchievementPanels;
	public SingleAchievementPanel singleAP_Prefab ;
	public GameObject achievementBox ;

	/// <summary>
	/// Achievement indices in display order, where row i shows gameAchievements[acheived[i]]. It
	/// holds the unachieved indices too, placed after the achieved ones.
	/// </summary>
	public List<int> acheived = new List<int>();


	public void init()
	{
		if (singleAP_Prefab != null) {

			singleAchievementPanels = new SingleAchievementPanel[AchievementsManager.totalNoOfAchievements];

			// Container height grows by 92 units per row, so 10 achievements give a size of 595 by
			// 920.
			achievementBox.GetComponent<RectTransform> ().sizeDelta = new Vector2(595f, 92 * AchievementsManager.totalNoOfAchievements);
			SortAchievements();

			for (int i = 0; i < AchievementsManager.totalNoOfAchievements; i++) {

				singleAchievementPanels [i] =  Instantiate (singleAP_Prefab.gameObject, achievementBox.transform).GetComponent<SingleAchievementPanel> ();

				singleAchievementPanels [i].nameText.text = AchievementsManager.gameAchievements[acheived[i]].name ;
				singleAchievementPanels [i].descriptionText.text = AchievementsManager.gameAchievements[acheived[i]].description;

				singleAchievementPanels [i].gameObject.SetActive (true);
			}
			UpdateStatusIcons ();
			// After Destroy, Unity's null check on the prefab succeeds on later frames, so later
			// init calls skip the build.
			Destroy (singleAP_Prefab.gameObject);
		}
	}


	private void UpdateStatusIcons()
	{
		for (int i = 0; i < AchievementsManager.totalNoOfAchievements; i++) {
			if (AchievementsManager.gameAchievements [acheived[i]].status ) {
				singleAchievementPanels[i].statusIcon.color = Color.white ;
			}
			else{
				singleAchievementPanels[i].statusIcon.color = new Color (0 , 0 , 0 , 0.3f) ;
			}
		}
	}

	private void SortAchievements(){

		// Two passes keep index order within each group: statuses false, true, false, true give 1,
		// 3, 0, 2.
		acheived = new List<int> ();
		for (int i = 0; i < AchievementsManager.totalNoOfAchievements; i++){
			if (AchievementsManager.gameAchievements[i].status)
			{
				acheived.Add (i);
			}
		}

		for (int i = 0; i < AchievementsManager.totalNoOfAchievements; i++){
			if (AchievementsManager.gameAchievements[i].status == false)
			{
				acheived.Add (i);
			}
		}
	}

	public void BackButton()
	{
		AudioManager.PlaySound_ButtonClick ();

		Disable (-1, 0);
		MenuManager.getInstance ().backAtMenu.Disable ();

		// Returns to the menu recorded as the current screen. If it is none of these four, no
		// panel is brought back.
		if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.ModeSelectionMenu) {
			MenuManager.getInstance ().modeSelectionPanel.Enable (1 , 0.3f);
		}
		else if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.PracticeMenu) {
			MenuManager.getInstance ().practicePanel.Enable (1 , 0.3f);
		}
		else if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.WorldCupMenu) {
			MenuManager.getInstance ().worldCupPanel.Enable (1 , 0.3f);
		}
		else if (DataManager.getCurrentScreen () == DataManager.TypeOfScreen.QuickPlayMenu) {
			MenuManager.getInstance ().quickPlayPanel.Enable (1 , 0.3f);
		}
	}



	public void Enable(int direction, float delay)
	{
		UpdateStatusIcons ();

		gameObject.SetActive (true);

		if(MenuManager.getInstance ().howToPlay.gameObject.activeSelf)
			MenuManager.getInstance ().howToPlay.Disable (-1, 0);

		// Starts 900 units to the side given by the sign of direction and slightly lower, then
		// tweens up into place.
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900 * direction , -38.7f);

		LeanTween.move(GetComponent<RectTransform> (), new Vector2 (0, -25.3f), 0.4f).setEase(LeanTweenType.easeOutBack).setDelay(delay);
		delay += 0.2f;
		// Children start scaling 0.2 s after the slide delay and then 0.03 s apart, so a delay of
		// 0 gives 0.2, 0.23, 0.26.
		foreach(RectTransform element in GetComponentsInChildren<RectTransform>()){
			if (element.gameObject.tag != "DontScale" && element.gameObject.activeInHierarchy)
			{
				DataManager.scaleElementUp (element.gameObject , element.transform.localScale, 1.05f , 0.8f, delay);
				delay += 0.03f;
			}
		}
	}

	public void Disable(int direction, float delay)
	{
		LeanTween.move(GetComponent<RectTransform> (), new Vector2 (900*direction, -25.3f), 0.4f).setEase(LeanTweenType.easeInOutQuad).setDelay(delay).setOnComplete ( ()=>{
			gameObject.SetActive (false);
		}) ;

	}

}
