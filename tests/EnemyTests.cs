/*
 * Drives enemy behaviour through the GameTest helpers. Each test builds a guard or tank with its
 * weapon and a player, then wakes them with Play. It advances the clock with Engine.Run or
 * Engine.Step and checks positions, rounds left, animator flags and player hit points at chosen
 * times. The AI component is added to the same object as the EnemyAttack from Enemy, so both share
 * its agent and animator.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : GameTest
{
	[Fact]
	public void GuardWakesOnSightChasesFiresAndDrainsHealthUntilDead()
	{
		// The player stands about 8.02 units from the guard at the origin (x 0.5, z 8). That is
		// well inside listenDistance 20, so the guard wakes at once, and the 2.5 to 3.1 range
		// checked later brackets attackDistance 3.
		FPSPlayer player = Player(0.5f, 8);
		Image splatter = Splatter();
		EnemyAttack attack = Enemy("guard");
		GuardAI guard = attack.gameObject.AddComponent<GuardAI>();
		guard.listenDistance = 20;
		guard.attackDistance = 3;
		Play();

		// After six seconds the guard has closed in, stopped its agent and fired, and one point of
		// damage has turned the splatter on.
		Engine.Run(6);
		Assert.InRange(Vector3.Distance(guard.transform.position, player.transform.position), 2.5f, 3.1f);
		Assert.True(attack.bulletsLeft < 30);
		Assert.False(guard.GetComponent<NavMeshAgent>().enabled);
		Assert.Equal(99, player.hitPoints);
		Assert.True(splatter.enabled);
		// Three more seconds take exactly one more point, from 99 down to 98.
		Engine.Run(3);
		Assert.Equal(98, player.hitPoints);

		// After Die the player is moved to z 20, so a guard still running would chase and fire. An
		// unchanged position and round count show it has stopped.
		Message(guard, "Die");
		Vector3 position = guard.transform.position;
		float rounds = attack.bulletsLeft;
		player.transform.position = new Vector3(0, 0, 20);
		Engine.Run(3);
		Assert.Equal(position, guard.transform.position);
		Assert.Equal(rounds, attack.bulletsLeft);
	}

	[Fact]
	public void TankInsideListenDistanceDrivesAtThePlayerThenFiresWithFlames()
	{
		// With the player at z 15 and attackDistance 5, the tank halts near z 10 (15 minus 5),
		// which the 9.9 to 10.2 range checks. At two seconds it is still on its way and the flames
		// are still hidden.
		Player(0, 15);
		Splatter();
		EnemyAttack attack = Enemy("tank");
		TankAi tank = attack.gameObject.AddComponent<TankAi>();
		tank.listenDistance = 20;
		tank.attackDistance = 5;
		tank.Turrent = Make("turret");
		// The turret rotator starts disabled, so the later check shows the tank turned it on once
		// it began to fire.
		tank.Turrent.AddComponent<RotateTurret>().enabled = false;
		// The flame objects come from Hidden, so Play leaves them off and only the tank can show
		// them.
		tank.smallflames = Hidden("flames");
		tank.small = Hidden("small");
		tank.S = Hidden("S");
		Play();

		Engine.Run(2);
		Assert.InRange(tank.transform.position.z, 3, 5);
		Assert.False(tank.smallflames.activeSelf);
		Engine.Run(5);
		Assert.InRange(tank.transform.position.z, 9.9f, 10.2f);
		Assert.True(tank.smallflames.activeSelf && tank.small.activeSelf && tank.S.activeSelf);
		Assert.True(tank.Turrent.GetComponent<RotateTurret>().enabled);
		Assert.True(attack.bulletsLeft < 30);
	}

	[Fact]
	public void GuardWeaponWaitsShootsSpendsRoundsTracesOnlyThePlayerAndReloadsAFullClip()
	{
		Player(0, 5);
		EnemyAttack attack = Enemy("guard");
		attack.bulletsperclip = 20;
		Play();
		Engine.Step(0.1f);
		Animator animator = attack.GetComponent<Animator>();

		// A Fire straight after start spends nothing (still 30). After 0.85 s the next Fire spends
		// a round, shows the muzzle, sets fire over idle and emits one tracer.
		attack.Fire();
		Assert.Equal(30, attack.bulletsLeft);
		Engine.Run(0.85f);
		attack.Fire();
		Assert.Equal(29, attack.bulletsLeft);
		Assert.True(attack.muzzle.activeSelf && animator.GetBool("fire") && !animator.GetBool("idle"));
		Assert.Equal(1, attack.bulletTracer.particleCount);
		Engine.Run(0.2f);
		Assert.False(attack.muzzle.activeSelf);

		// Turned 90 degrees away from the player, a shot still spends a round (29 to 28) while the
		// tracer count stays at one.
		attack.transform.Rotate(0, 90, 0);
		Engine.Run(0.85f);
		attack.Fire();
		Assert.Equal(28, attack.bulletsLeft);
		Assert.Equal(1, attack.bulletTracer.particleCount);

		// The empty Fire at t=0 sets reload, and a Fire at t=1 and a walk request do not clear it.
		// At 2.1 s the clip is still empty, and by 2.3 s it holds bulletsperclip, 20 rather than
		// the starting 30. A Fire straight after that spends nothing.
		attack.bulletsLeft = 0;
		attack.Fire();
		Assert.True(animator.GetBool("reload"));
		Engine.Run(1);
		attack.Fire();
		attack.GetComponent<AnimationController>().UpdateAnimation(AnimationType.walk);
		Assert.True(animator.GetBool("reload"));
		Engine.Run(1.1f);
		Assert.Equal(0, attack.bulletsLeft);
		Engine.Run(0.2f);
		Assert.Equal(20, attack.bulletsLeft);
		attack.Fire();
		Assert.Equal(20, attack.bulletsLeft);
	}

	[Fact]
	public void PatrolVisitsItsPointsInTurn()
	{
		// Points a (0, 5) and b (5, 5) become the destination one per second in turn: a, then b,
		// then a again. The agent ends between them, with x from 1 to 4.
		Navigationer patrol = Make<Navigationer>("guard");
		patrol.gameObject.AddComponent<NavMeshAgent>();
		patrol.gameObject.AddComponent<Animator>();
		patrol.points = new[] { Make("a", 0, 5).transform, Make("b", 5, 5).transform };
		Play();
		NavMeshAgent agent = patrol.GetComponent<NavMeshAgent>();

		Engine.Run(1);
		Assert.Equal(patrol.points[0].position, agent.destination);
		Assert.True(patrol.GetComponent<Animator>().GetBool("walk"));
		Engine.Run(1);
		Assert.Equal(patrol.points[1].position, agent.destination);
		Engine.Run(1);
		Assert.Equal(patrol.points[0].position, agent.destination);
		Assert.InRange(agent.transform.position.x, 1, 4);
	}
}
