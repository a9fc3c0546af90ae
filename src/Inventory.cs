/*
 * Counts the bombs the player carries, reached through the static instance set in Awake.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {

	public static Inventory instance;

	[SerializeField] public int bombs{ get; private set; }

	void Awake(){
		instance = this;
		bombs = 0;
	}
	// Use this for initialization
	void Update () {
	
	}
	
	public void AddBomb(){
		// The check comes before the increment, so the count can reach 7: a count of 6 becomes 7,
		// but 7 stays 7. RemoveBomb never takes it below zero.
		if(bombs <= 6) {
			bombs++;
		}
	}
	
	public void RemoveBomb (){
		if(bombs > 0) {
			bombs--;
		}
	}
}
