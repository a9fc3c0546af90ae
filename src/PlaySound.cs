using UnityEngine;

/// <summary>
/// Button clicks and one-shot sounds, heard only while the "SFX" preference is 1.
/// </summary>
public class PlaySound : MonoBehaviour {
	public static PlaySound Click;

	void Awake(){
		Click = this;
	}

	public void PlayButtonSound(){
		if(PlayerPrefs.GetInt("SFX") == 1) {
			GetComponent<AudioSource>().Play();
		}
	}

	public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume){
		if(PlayerPrefs.GetInt("SFX") == 1) {
			AudioSource.PlayClipAtPoint(clip, position, volume);
		}
	}
}
