/*
 * Switches the main menu's panels: Start and Settings swap the main panel for their own, Back
 * restores it, and the map button shows loading before GUIlevelManager loads the chosen level.
 */
using UnityEngine;

/// <summary>
/// Main menu panels and settings.
/// </summary>
public class MenuGUIManager : MonoBehaviour {
	public static MenuGUIManager instance;
	public GameObject mainPanel, levelPanel, settingsPanel, quitPanel, loadingPanel;

	void Awake(){
		instance = this;
	}

	public void MenuStartButton_Click(){
		mainPanel.SetActive(false);
		levelPanel.SetActive(true);
	}

	public void MenuSettingsButton_Click(){
		mainPanel.SetActive(false);
		settingsPanel.SetActive(true);
	}

	public void MenuBackButton_Click(){
		levelPanel.SetActive(false);
		settingsPanel.SetActive(false);
		quitPanel.SetActive(false);
		mainPanel.SetActive(true);
	}

	public void MapLoadLevel(){
		loadingPanel.SetActive(true);
		GUIlevelManager.instance.loadSelectedLevel();
	}

	public void MenuSound_click(bool status){
		// Stored as 1 or 0; PlaySound plays only when it reads 1.
		PlayerPrefs.SetInt("SFX", status ? 1 : 0);
	}

	// The menu music plays from this object's AudioSource.
	public void MenuMusic_click(bool status){
		GetComponent<AudioSource>().mute = !status;
	}
}
