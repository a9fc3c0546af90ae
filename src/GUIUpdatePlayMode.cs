/*
 * Refreshes the in-game HUD twice a second from player state. A coroutine started in Start polls
 * the current weapon, the crouch state, and the static climb and pick-up flags. It then sets the
 * buttons, ammo text, reload slider and weapon icon to match. OnEnable and OnDisable keep the
 * isRunning flag in step, so the loop restarts after the object is re-enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GUIUpdatePlayMode : MonoBehaviour {
	public Button btn_zoom, btn_reload;
	public GameObject btn_stand, btn_crouch;
	public Button btn_climb;
	public Slider sldr_reload;
	public GameObject btn_taptopick;
	public GameObject GunsPanel;
	public Sprite[] Guns;
	public Image currentWeapon;
	public Text txt_ammo;
	public PlayerWeapons playerWeapons;
	public FPSRigidBodyWalker fpsRigidBodyWalker;
	bool isRunning;
	/// <summary>
	/// Set once Start has resolved the references; OnEnable checks it before restarting the loop.
	/// </summary>
	bool started;
	// Use this for initialization
	void Start () {
		if(!playerWeapons) {
			playerWeapons = GameObject.FindGameObjectWithTag("gun").GetComponent<PlayerWeapons>();
		} 
		if(!fpsRigidBodyWalker) {
			fpsRigidBodyWalker = InputControl.instance.gameObject.GetComponent<FPSRigidBodyWalker>();
		}
		// Static flags keep their values across scenes, so they are cleared here to start the
		// level with the climb button hidden.
		CameraClimber.canClimb = false;
		CameraClimber.climbNow = false;
		started = true;
		StartCoroutine("UpdateGUI");
	}

	IEnumerator UpdateGUI() {
		isRunning = true;
		while(true) {
			btn_climb.transform.gameObject.SetActive(CameraClimber.canClimb);
			btn_taptopick.SetActive(InputControl.isPickable);
			WeaponBehavior wb = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();
			// Slot 0 hides the gun panel. Slot 1 shows the panel and icon but no ammo text, and
			// disables zoom and reload. Higher slots show bulletsLeft/ammo. Guns is indexed one
			// below the slot, so Guns[0] is slot 1's icon.
			if(playerWeapons.currentWeapon > 0) {
				if(playerWeapons.currentWeapon != 1) {
					txt_ammo.text = wb.bulletsLeft + "/" + wb.ammo;
				} else {
					txt_ammo.text = string.Empty; 
				}
				GunsPanel.SetActive(true);
				// The float cast keeps the fraction from being truncated; for example, 12 of 30
				// rounds gives 0.4.
				sldr_reload.value = (float)wb.bulletsLeft/wb.bulletsToReload;
				currentWeapon.sprite = Guns[playerWeapons.currentWeapon-1];
			} else {
				GunsPanel.SetActive(false);
				sldr_reload.value = 1;
				txt_ammo.text = string.Empty;
			}
			btn_stand.SetActive(fpsRigidBodyWalker.crouched);
			btn_crouch.SetActive(!fpsRigidBodyWalker.crouched);
			btn_zoom.interactable = !(playerWeapons.currentWeapon == 1);
			btn_reload.interactable = !(playerWeapons.currentWeapon == 1);
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Disabling the object stops its coroutines, so the loop is restarted on re-enable; the first
	/// enable leaves it to Start, which finds the references first.
	/// </summary>
	void OnEnable()
    {
        if (started && !isRunning) StartCoroutine("UpdateGUI");
    }

    void OnDisable()
    {
        isRunning = false;
    }
}
