/*
 * Shows a map marker only near the player or while the map is open. Each frame it measures the
 * horizontal distance to the player and uses it to switch the SpriteRenderer, or otherwise the
 * ParticleRenderer. The renderer is on within 22 units or whenever the static isShowingMap is set.
 */
using UnityEngine;

public class IndicatorDistance : MonoBehaviour {
	public Transform player;
	private float activeDistance = 22;

	
	public static bool isShowingMap = false;
	// Use this for initialization
	void Start () {
		player = player == null ? GameObject.FindWithTag("Player").transform :player;
		// Static fields keep their values across scenes, so the map flag is reset for each new
		// marker set.
		isShowingMap = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<SpriteRenderer>()) {
			// Swapping in the player's y makes only horizontal distance count; sprite markers
			// measure from their parent's position and particle markers from their own.
			GetComponent<SpriteRenderer>().enabled = Vector3.Distance(new Vector3 (transform.parent.position.x, player.position.y, transform.parent.position.z), player.position) < activeDistance || isShowingMap;
		} else {
			GetComponent<ParticleRenderer>().enabled = Vector3.Distance(new Vector3 (transform.position.x, player.position.y, transform.position.z), player.position) < activeDistance || isShowingMap;
		}
		// Points the marker's forward axis at a spot 1000 units above the world origin, which is
		// almost straight up near the origin.
		transform.LookAt (new Vector3 (0, 1000, 0));
	}
}
