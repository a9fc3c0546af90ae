/*
 * Drives the level-select screen. Start reads the last saved level from PlayerPrefs, shows buttons
 * for level 1 through one past it as unlocked, and selects the newest. selectLevel moves the
 * highlight between buttons. loadSelectedLevel starts loading the chosen scene asynchronously, and
 * Update mirrors the load progress on a slider.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUIlevelManager : MonoBehaviour
{
	[HideInInspector]
	public int selectedLevelIndex = -1;
	public GameObject[] levelButtons;
	public Sprite[] unlocked;
	public Sprite[] current;
	public static GUIlevelManager instance;
	int unlockedLevels = -1;
	/// <summary>
	/// Converts 1-based level numbers to 0-based array indexes, so level 1 uses levelButtons[0] and
	/// unlocked[0].
	/// </summary>
	int levelOffset = -1;

	AsyncOperation level;
	public Slider levelSlider;
	// Use this for initialization
	void Start ()
	{
		instance = this;
		if (PlayerPrefs.HasKey ("currentLevel")) {
			// Adds one to the saved value; for example, a saved 2 unlocks levels 1 to 3. With no
			// key, only level 1 is open.
			unlockedLevels = PlayerPrefs.GetInt ("currentLevel") + 1;
		} else {
			unlockedLevels = 1;
		}
		for (int index = 1; index <= unlockedLevels; index++) {
			unLockLevel (index);
		}
		
		selectLevel (unlockedLevels);
	}

	void Update ()
	{
		if (level != null) {
			levelSlider.value = level.progress;
		}
	}

	void unLockLevel (int index) {
		levelButtons[index + levelOffset].GetComponent<Image> ().sprite = unlocked[index + levelOffset];
	}

	public void selectLevel (int index)
	{
		// Selecting a locked level changes nothing.
		if (index > unlockedLevels)
			return;
		if (selectedLevelIndex == -1) {
			selectedLevelIndex = index;
			levelButtons[index + levelOffset].GetComponent<Image> ().sprite = current[index + levelOffset];
		} else {
			levelButtons[selectedLevelIndex + levelOffset].GetComponent<Image> ().sprite = unlocked[selectedLevelIndex + levelOffset];
			selectedLevelIndex = index;
			levelButtons[index + levelOffset].GetComponent<Image> ().sprite = current[index + levelOffset];
		}
	}

	public AsyncOperation loadSelectedLevel ()
	{
		// The scene index is the level number plus one; for example, level 1 loads scene 2.
		level = Application.LoadLevelAsync (selectedLevelIndex + 1);
		return level;
	}
}
