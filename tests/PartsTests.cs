/*
 * Covers small standalone parts: the bomb count's limits, joystick input gated by
 * InputControl.lockControls, the back key, delayed switching on and self-destruction, weapon
 * throwing on Die, particle hits and the animation viewer. Each test builds only what its part
 * touches, wakes it with Play and checks state or captured output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
	[Fact]
	public void BombsStopAtTheCapAndAtZero()
	{
		Inventory inventory = Make<Inventory>("inventory");
		Play();
		Assert.Same(inventory, Inventory.instance);
		// Ten adds stop at 7, and ten removes stop at 0.
		for (int i = 0; i < 10; i++) inventory.AddBomb();
		Assert.Equal(7, inventory.bombs);
		for (int i = 0; i < 10; i++) inventory.RemoveBomb();
		Assert.Equal(0, inventory.bombs);
	}

	[Fact]
	public void JoystickMovesThePlayerOnlyWhileControlsAreUnlocked()
	{
		JoystickControlsNew joystick = Make<JoystickControlsNew>("joystick");
		joystick.MovementJoystick = Make<CNAbstractController>("stick");
		joystick.inputControl = Make<InputControl>("player");
		Play();

		InputControl.lockControls = false;
		joystick.MovementJoystick.horizontal = 0.5f;
		joystick.MovementJoystick.vertical = 0.8f;
		Engine.Step(0.1f);
		// Horizontal input reaches moveX with its sign flipped, so 0.5 becomes -0.5, while
		// vertical passes through unchanged.
		Assert.Equal((-0.5f, 0.8f), (joystick.inputControl.moveX, joystick.inputControl.moveY));
		InputControl.lockControls = true;
		joystick.MovementJoystick.horizontal = 1;
		// While controls are locked, a new horizontal of 1 is not taken and moveX keeps -0.5.
		Engine.Step(0.1f);
		Assert.Equal(-0.5f, joystick.inputControl.moveX);
		InputControl.lockControls = false;
	}

	[Fact]
	public void BackKeyQuitsTheGame()
	{
		Make<StartAppBackPlugin>("back");
		Play();
		Assert.DoesNotContain("quit", Output(() => Engine.Step(0.1f)));
		// No quit happens until Escape is released.
		Engine.ReleaseKey(KeyCode.Escape);
		Assert.Contains("[engine] quit", Output(() => Engine.Step(0.1f)));
	}

	[Fact]
	public void SwitchOnAllSelfDestroyThrowWeaponAndEnemyHitDoTheirParts()
	{
		SwitchOnAll switcher = Make<SwitchOnAll>("switch");
		GameObject[] parts = { switcher.canvas = Hidden("canvas"), switcher.Admanager = Hidden("ads"), switcher.adsCallers = Hidden("callers") };
		Make<SelfDestroy>("shell");
		ThrowWeapon thrower = Make<ThrowWeapon>("guard", 4, 2);
		thrower.weapon = Hidden("rifle");
		thrower.weapon.AddComponent<Rigidbody>();
		thrower.applyForce = true;
		thrower.otherObject = Hidden("ragdoll");
		thrower.disableWeapon = Make("held rifle");
		EnemyHit hit = Make<EnemyHit>("target");
		Play();

		// At 2.9 s all three parts are on and the shell still exists; by 3.1 s it is gone.
		Engine.Run(2.9f);
		Assert.All(parts, part => Assert.True(part.activeSelf));
		Assert.NotNull(GameObject.Find("shell"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("shell"));

		// Die drops the weapon at the thrower's (4, 0, 2) with velocity (0, 0, 8), shows the
		// ragdoll and hides the held rifle.
		Message(thrower, "Die");
		Assert.True(thrower.weapon.activeSelf && thrower.otherObject.activeSelf && !thrower.disableWeapon.activeSelf);
		Assert.Equal(new Vector3(4, 0, 2), thrower.weapon.transform.position);
		Assert.Equal(new Vector3(0, 0, 8), thrower.weapon.GetComponent<Rigidbody>().velocity);
		Assert.Contains("Collision", Output(() => Message(hit, "OnParticleCollision")));
	}

	[Fact]
	public void AnimationViewerStepsNextAndBackWrappingBothWays()
	{
		DemoScene viewer = Make<DemoScene>("viewer");
		Animation animation = viewer.gameObject.AddComponent<Animation>();
		viewer.anim = new[] { new AnimationClip { name = "idle" }, new AnimationClip { name = "walk" }, new AnimationClip { name = "run" } };
		viewer.DisplayText = Make<Text>("name");
		Play();
		Engine.Step(0.1f);

		string shown = "";
		Output(() =>
		{
			// Traced from the first shown clip: N idle, B wraps to run, N wraps to idle, N walk, N
			// run, B walk, B idle, N walk. That leaves walk as the Animation's clip.
			foreach (char press in "NBNNNBBN")
			{
				if (press == 'N') viewer.Next(); else viewer.Back();
				shown += viewer.DisplayText.text[0];
			}
		});
		Assert.Equal("iriwrwiw", shown);
		Assert.Equal("walk", animation.clip.name);
	}
}
