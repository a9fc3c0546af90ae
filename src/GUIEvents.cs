/*
 * Gives UI buttons their handlers. Most handlers play the click sound and then pass the action on
 * to LevelControl, MenuGUIManager or a static flag that other components poll.
 */
using UnityEngine;

public class GUIEvents : MonoBehaviour {
	void Start(){
		
	}
	public void Pause() {
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.GameStatusChange(GameStatus.Pause);
	}

	public void Resume(){
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.GameStatusChange(GameStatus.Resume);
	}

	public void Restart() {
		PlaySound.Click.PlayButtonSound();
		LevelControl.instance.GameStatusChange(GameStatus.Restart);
	}

	public void GotoMenu(bool menu){
		PlaySound.Click.PlayButtonSound();
	}
	
	public void ShowMap(bool show) {
		PlaySound.Click.PlayButtonSound();
		// The flag is static, so every IndicatorDistance shows its marker while the map is open,
		// whatever the distance.
		IndicatorDistance.isShowingMap = show;
		LevelControl.instance.MapButton_Click(show);
	}
	
	/// <summary>
	/// Only sets the static flag that CameraClimber reads; this button plays no click sound.
	/// </summary>
	public void ClimbNow(){
		CameraClimber.climbNow = true;
	}
	
	public void More_Click(){
		PlaySound.Click.PlayButtonSound();
		// Opens an external web page in the system browser.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void Share_Click(){
		PlaySound.Click.PlayButtonSound();

	}

	/// <summary>
	/// Unlike the other menu buttons, this one plays no click sound here.
	/// </summary>
	public void MenuStartButton_Click(){
		MenuGUIManager.instance.MenuStartButton_Click();
	}

	public void MenuBackButton_Click(){
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuBackButton_Click();
	}

	public void MapPlay_click(){
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MapLoadLevel();
	}

	public void MenuQuitYes_click(){
		PlaySound.Click.PlayButtonSound();
		Application.Quit();
	}

	/// <summary>
	/// Declining the quit prompt goes back the same way as the Back button.
	/// </summary>
	public void MenuQuitNo_click(){
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuBackButton_Click();
	}
	
	public void MenuSettings_click() {
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSettingsButton_Click();
	}
	
	public void MenuSound_click(bool status) {
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSound_click(status);
	}
	
	public void MenuMusic_click(bool status) {
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuMusic_click(status);
	}
}
