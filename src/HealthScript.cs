/*
 * Shows the player's health as one of several sprites, picking an index each frame from the
 * FPSPlayer hit-point ratio. Index 0 is full health, and the index rises as health falls. The last
 * sprite is only used once hit points are zero or less.
 */
using UnityEngine;
using UnityEngine.UI;
public class HealthScript : MonoBehaviour {
	public Sprite[] healthImages;
	// Use this for initialization
	public Image currentIndicator;

	public FPSPlayer playerHealthScript;
	
	// Use this for initialization
	void Start () {
		currentIndicator.sprite = healthImages[0];
		playerHealthScript = playerHealthScript == null ? GameObject.FindGameObjectWithTag ("Player").GetComponent <FPSPlayer>() : playerHealthScript;
	}
	
	// Update is called once per frame
	void Update () {
		// With float hit points and 4 sprites, 60 of 100 gives 4 - (int)2.4 = 2. At 10 of 100 the
		// result is 4, which is clamped to 3 and then set to 2 because the player is alive.
		int index = healthImages.Length - (int) (playerHealthScript.hitPoints / playerHealthScript.maximumHitPoints * healthImages.Length);
		index = index < 0 ? 0 : index;
		index = index >= healthImages.Length ? healthImages.Length - 1 : index;
		index = (index == healthImages.Length - 1 && playerHealthScript.hitPoints > 0) ? (healthImages.Length - 2) : index;
		currentIndicator.sprite = healthImages[index];
	}
}
