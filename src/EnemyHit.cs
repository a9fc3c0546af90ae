using UnityEngine;

public class EnemyHit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Logs whenever a particle, such as a guard's tracer, hits this object's collider.
	/// </summary>
	void OnParticleCollision(){
		print("Collision");
	}
}
