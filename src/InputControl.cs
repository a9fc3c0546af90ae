using UnityEngine;

/// <summary>
/// The player's movement input, beside FPSRigidBodyWalker; lockControls holds it during the
/// briefing.
/// </summary>
public class InputControl : MonoBehaviour {
	public static InputControl instance;
	public static bool lockControls;
	public static bool isPickable;
	public float moveX, moveY;

	void Awake(){
		instance = this;
	}
}
