using UnityEngine;


/// <summary>
/// Climb state is static, so every instance shares one flag and one target.
/// </summary>
public class LeanDownOrUp : MonoBehaviour {
	public static bool climb = false;
	public static GameObject From;
	public static GameObject To;
	public GameObject player;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (climb) {
            // Moves the player in one frame; the y check then always passes, so the climb ends at
            // once.
            player.transform.position = To.transform.position;
			if (player.transform.position.y >= To.transform.position.y)
			{
				climb = false;
			}
        }
    }
	void OnMouseUp()
	{
		climb = true;
	}
}
