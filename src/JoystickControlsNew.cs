using UnityEngine;

/// <summary>
/// Feeds the on-screen joystick into InputControl, only on Android and only while controls are
/// unlocked.
/// </summary>
public class JoystickControlsNew : MonoBehaviour 
{
	public CNAbstractController MovementJoystick;
	public InputControl inputControl;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Application.platform == RuntimePlatform.Android && !InputControl.lockControls) 
		{
			// Horizontal is negated before use; while locked, the last values are left unchanged.
			inputControl.moveX = (-(MovementJoystick.GetAxis ("Horizontal")));
			inputControl.moveY = ((MovementJoystick.GetAxis ("Vertical")));
		}		
	}
}
