using UnityEngine;

public class RotateTurret : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Rotating by zero leaves the turret as placed.
		transform.Rotate(0,0,0);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
