// Stand-ins for the asset-store packages the game uses, which no registry serves: the StartApp
// ads SDK (no ad is ever shown), the on-screen joystick and the first-person controller.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { }

		// No ad is up to take the back key.
		public static bool onBackPressed(string gameObjectName) => false;
	}
}

// The on-screen joystick: the host sets the stick as a touch would.
public class CNAbstractController : MonoBehaviour
{
	public float horizontal, vertical;

	public float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
}

// The first-person controller package: the fields the game reads.
public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100, maximumHitPoints = 100;
}

public class FPSRigidBodyWalker : MonoBehaviour
{
	public bool crouched;
}

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
	public int currentWeapon;
}

public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft, ammo, bulletsToReload;
}
