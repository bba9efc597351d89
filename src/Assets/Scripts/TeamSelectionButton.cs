/*
 * Each click flips the team's selected state and shows or hides the selector to match.
 */
using UnityEngine;

public class TeamSelectionButton : MonoBehaviour 
{

	public DataManager.Team team;

	public GameObject selector;

	private bool status;

	public bool isSelected()
	{
		return status;
	}
	
	public void onClick(int teamNo)
	{

			status = !status;
			selector.SetActive(status);

	}
}
