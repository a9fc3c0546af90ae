/*
 * Moves the level intro from stage to stage. After the eye animation, it switches from this
 * object's Animator to the anim Animator. When standing up ends, it enables gameplay, sets the
 * status to Playing and destroys the menu and itself. When the sniper reveal ends, it unlocks
 * controls and resumes play.
 */
using UnityEngine;

public class GameStartManger : MonoBehaviour {

	public Animator anim;
	public GameObject menu;
	public GameObject gamePlay;

	// Use this for initialization
	void Awake () {
		// Plays only when the SFX preference is exactly 1; a missing key reads as 0 and stays
		// silent.
		if(GetComponent<AudioSource>() && PlayerPrefs.GetInt("SFX") == 1) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void eyeSimulationEnded() {
		GetComponent<Animator>().enabled = false;
		anim.enabled = true;
	}
	
	public void standupEnded() {
		gamePlay.SetActive(true);
		LevelControl.instance.GameStatusChange(GameStatus.Playing);
		Destroy(menu);
		Destroy(gameObject);
	}

	public void sniperShowEnded()
	{
		GHQCommunication.instance.UnLockControls();
        LevelControl.instance.GameStatusChange(GameStatus.Resume);
		Destroy(gameObject);  
	}
}
