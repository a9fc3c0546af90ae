/*
 * Holds the kill and headshot counts for the level, reached through the static instance set in
 * Awake. It copies them into the text fields of the failed or completed screen when the matching
 * update method is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScores : MonoBehaviour {
	public static GameScores instance;
	[HideInInspector]
	public int kills;
	[HideInInspector]
	public int headshots;
	public Text FailedkillsText, FailedheadshotsText, FailedMissionText;
	public Text CompletekillsText, CompleteheadshotsText, CompleteMissionText;

	void Awake(){
		instance = this;
	}

	public void UpdateFailed(){
		// Concatenating with an empty string turns the int into its decimal text.
		FailedkillsText.text = string.Empty + kills;
		FailedheadshotsText.text = string.Empty + headshots;
		// Mission number is the scene index minus one in two digits, e.g. scene 3 shows "02".
		FailedMissionText.text = (Application.loadedLevel - 1).ToString("00");
	}

	public void UpdateComplete(){
		CompletekillsText.text = string.Empty + kills;
		CompleteheadshotsText.text = string.Empty + headshots;
		CompleteMissionText.text = (Application.loadedLevel - 1).ToString("00");
	}
}
