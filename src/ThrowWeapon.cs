/*
 * When Die is called, hides disableWeapon, shows otherObject and places weapon here, pushing it
 * forward when it has a Rigidbody and applyForce is set.
 */
using UnityEngine;

public class ThrowWeapon : MonoBehaviour
{
	public GameObject weapon;
	public GameObject otherObject;
	public GameObject disableWeapon;
	public bool applyForce;

	void Die()
	{		
		// Any unassigned reference is skipped.
		if (disableWeapon)
			disableWeapon.SetActive (false);
		if (otherObject)
			otherObject.SetActive (true);
		if (weapon) {
			weapon.transform.position = transform.position;
			weapon.SetActive (true);
			if (weapon.GetComponent<Rigidbody> () && applyForce)
				weapon.GetComponent<Rigidbody> ().AddForce (weapon.transform.forward * 8, ForceMode.Impulse);
		}
		
	}
}
