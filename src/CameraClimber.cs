using UnityEngine;

/// <summary>
/// Climb zone: while the player stands in it the climb button shows, and pressing it sends
/// LeanDownOrUp's player to top.
/// </summary>
public class CameraClimber : MonoBehaviour {
	public static bool canClimb;
	public static bool climbNow;
	public GameObject top;

	void Update () {
		if(climbNow) {
			climbNow = false;
			if(canClimb) {
				canClimb = false;
				LeanDownOrUp.climb = true;
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.tag == "Player") {
			canClimb = true;
			LeanDownOrUp.From = gameObject;
			LeanDownOrUp.To = top;
		}
	}

	void OnTriggerExit(Collider col){
		if(col.tag == "Player") {
			canClimb = false;
		}
	}
}
