using UnityEngine;

/// <summary>
/// The level's status: pause, restart, mission complete and failed, each with its panel.
/// </summary>
public class LevelControl : MonoBehaviour {
	public static LevelControl instance;
	public GameStatus status;
	public GameObject pausePanel, completePanel, failedPanel, mapPanel;

	void Awake(){
		instance = this;
	}

	public void GameStatusChange(GameStatus newStatus){
		status = newStatus;
		switch(newStatus) {
		case GameStatus.Playing:
		case GameStatus.Resume:
			Time.timeScale = 1;
			pausePanel.SetActive(false);
			break;
		case GameStatus.Pause:
			Time.timeScale = 0;
			pausePanel.SetActive(true);
			break;
		case GameStatus.Restart:
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
			break;
		case GameStatus.Clear:
			completePanel.SetActive(true);
			GameScores.instance.UpdateComplete();
			// The mission number, as GameScores shows it; GUIlevelManager unlocks the one after.
			int mission = Application.loadedLevel - 1;
			if(mission > PlayerPrefs.GetInt("currentLevel")) {
				PlayerPrefs.SetInt("currentLevel", mission);
			}
			break;
		case GameStatus.Failed:
			failedPanel.SetActive(true);
			GameScores.instance.UpdateFailed();
			break;
		}
	}

	public void MapButton_Click(bool show){
		mapPanel.SetActive(show);
	}
}
