/*
 * Builds a one-guard mission from the game's components. Make creates each scene object inactive
 * so its fields can be filled, and the activation loop then switches them on in creation order.
 * Play starts with the intro's handover message. The engine then runs ten five-second spells with
 * a report line after each, and finally the guard is killed and destroyed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds mission 01 from the game's classes as its scene would, then plays it on
// the engine stand-in and prints what the game's objects hold.
static class Program
{
	/// <summary>
	/// Objects made with new GameObject directly stay out of this list, so the activation loop
	/// leaves them as they were set.
	/// </summary>
	static readonly List<GameObject> scene = new List<GameObject>();

	// Built inactive, so its fields are set before it wakes, as a scene's are.
	static GameObject Make(string name, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(0, 0, z);
		scene.Add(go);
		return go;
	}

	static Text Label(string name) => Make(name).AddComponent<Text>();

	static void Main()
	{
		// Sets loadedLevel to 2, so clearing the mission makes LevelControl record mission 2 - 1 =
		// 1.
		Application.LoadLevel(2);

		// At z 18 the player stands 18 units from the guard at the origin: inside the
		// listenDistance of 30 and outside the attackDistance of 6 set below.
		GameObject player = Make("Player", 18);
		player.tag = "Player";
		player.AddComponent<Collider>();
		FPSPlayer health = player.AddComponent<FPSPlayer>();
		player.AddComponent<DamageManager>();
		player.AddComponent<InputControl>();
		player.AddComponent<FPSRigidBodyWalker>();

		GameObject guard = Make("Guard");
		guard.AddComponent<Animator>();
		guard.AddComponent<AnimationController>();
		guard.AddComponent<NavMeshAgent>().speed = 1.5f;
		guard.AddComponent<Navigationer>().points = new[] { Make("Patrol A", -10).transform, Make("Patrol B", 25).transform };
		guard.AddComponent<CharacterController>();
		guard.AddComponent<Collider>();
		GuardAI ai = guard.AddComponent<GuardAI>();
		ai.listenDistance = 30;
		ai.attackDistance = 6;
		EnemyAttack weapon = guard.AddComponent<EnemyAttack>();
		weapon.muzzle = new GameObject("Muzzle");
		weapon.muzzle.SetActive(false);
		weapon.forward = guard.transform;
		weapon.bulletTracer = Make("Tracer").AddComponent<ParticleEmitter>();

		Make("Scope 1").AddComponent<Image>().enabled = false;
		scene.Last().AddComponent<SplatterOff>();

		LevelControl level = Make("LevelControl").AddComponent<LevelControl>();
		// Each panel is set on LevelControl and also kept in panels, which the report scans for
		// the ones switched on.
		GameObject[] panels = { level.pausePanel = new GameObject("Pause panel"), level.completePanel = new GameObject("Complete panel"),
			level.failedPanel = new GameObject("Failed panel"), level.mapPanel = new GameObject("Map panel") };
		foreach (GameObject panel in panels) panel.SetActive(false);

		GameScores scores = Make("Scores").AddComponent<GameScores>();
		scores.FailedkillsText = Label("Failed kills");
		scores.FailedheadshotsText = Label("Failed headshots");
		scores.FailedMissionText = Label("Failed mission");
		scores.CompletekillsText = Label("Complete kills");
		scores.CompleteheadshotsText = Label("Complete headshots");
		scores.CompleteMissionText = Label("Complete mission");

		Make("GHQCommunication").AddComponent<GHQCommunication>().transform.parent = Make("HUD").transform;

		MissionCompletionHandler mission = Make("Mission").AddComponent<MissionCompletionHandler>();
		mission.Enemies = new[] { guard };
		mission.inst = new Instruction { instructionID = "missionComplete" };

		Make("Click").AddComponent<AudioSource>();
		scene.Last().AddComponent<PlaySound>();

		GameStartManger intro = Make("Intro").AddComponent<GameStartManger>();
		intro.menu = Make("Menu");
		intro.gamePlay = new GameObject("GamePlay");
		intro.gamePlay.SetActive(false);

		// Awake and OnEnable run here in creation order; Start waits for the first engine step.
		foreach (GameObject go in scene) go.SetActive(true);

		// The intro animation's last event hands over to play.
		intro.gameObject.SendMessage("standupEnded");
		// guard converts to false once destroyed, so the line then prints gone.
		Action report = () => Console.WriteLine($"{Time.time,5:F1}s  hit points {health.hitPoints,3}  guard {(guard ? "at " + guard.transform.position + ", rounds " + weapon.bulletsLeft : "gone")}" +
			$"  status {level.status}  panels up: [{string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name))}]  mission \"{scores.CompleteMissionText.text}\"");
		report();
		for (int i = 0; i < 10; i++)
		{
			// Each call is 160 frames of 1/32 s; while the level is paused, Time.time stays still.
			Engine.Run(5);
			report();
		}

		Console.WriteLine("The player's shot kills the guard.");
		guard.SendMessage("Die");
		// The destroy is due at once, so it happens in the first of the 32 frames Run(1) steps,
		// before the last report.
		UnityEngine.Object.Destroy(guard);
		Engine.Run(1);
		report();
	}
}
