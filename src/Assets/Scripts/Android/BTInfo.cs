/*
 * Keeps a success flag in PlayerPrefs so that it survives restarts. ShouldRetry is true only after
 * ConnSuccess has stored 1, because a missing key reads as 0.
 */
using UnityEngine;

public class BTInfo {

	public static BTInfo INSTANCE = new BTInfo();

	public void ConnSuccess()
	{
		PlayerPrefs.SetInt("BTConnSuccess", 1);
	}

	public bool ShouldRetry()
	{
		return PlayerPrefs.GetInt("BTConnSuccess") == 1;
	}
}
