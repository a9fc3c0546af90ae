using UnityEngine;

public class SelfDestroy : MonoBehaviour 
{
	void Start () 
	{
		// The object is removed three seconds after it spawns.
		Destroy(gameObject, 3f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
