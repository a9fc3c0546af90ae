/*
 * Supplies the scene builders that every test class inherits. Make records objects built inactive,
 * Play activates them in build order and empties the record, and Hidden builds objects that Play
 * never wakes, for parts the code under test must show itself. Player, Splatter, Level, Enemy and
 * Click assemble reused setups, Output captures console writes, and Message delivers a named
 * message to a component's object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene and builds what its job needs as a scene would: objects built
// inactive, their fields set, then woken by Play.
public abstract class GameTest
{
	readonly List<GameObject> built = new List<GameObject>();

	protected GameTest()
	{
		// xUnit builds a new instance for each test, so the engine is reset before every test body
		// runs.
		Engine.Reset();
	}

	protected GameObject Make(string name, float x = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, 0, z);
		built.Add(go);
		return go;
	}

	protected T Make<T>(string name, float x = 0, float z = 0) where T : Component, new() => Make(name, x, z).AddComponent<T>();

	protected void Play()
	{
		foreach (GameObject go in built) go.SetActive(true);
		// Clearing the record lets a test call Play again for objects built after the first call,
		// as the intro test does.
		built.Clear();
	}

	protected static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	protected FPSPlayer Player(float x = 0, float z = 0)
	{
		GameObject player = Make("Player", x, z);
		// The Player tag and collider are what zone tests pass to OnTriggerEnter, which tells the
		// player apart from a plain collider such as a rock.
		player.tag = "Player";
		player.AddComponent<Collider>().radius = 1;
		player.AddComponent<DamageManager>();
		return player.AddComponent<FPSPlayer>();
	}

	protected Image Splatter()
	{
		Image image = Make<Image>("Scope 1");
		// It starts disabled so a test can see a hit or a timer turn it on and off.
		image.enabled = false;
		return image;
	}

	protected LevelControl Level()
	{
		LevelControl level = Make<LevelControl>("LevelControl");
		level.pausePanel = Hidden("pause");
		level.completePanel = Hidden("complete");
		level.failedPanel = Hidden("failed");
		level.mapPanel = Hidden("map");
		GameScores scores = Make<GameScores>("Scores");
		scores.FailedkillsText = Make<Text>("t1");
		scores.FailedheadshotsText = Make<Text>("t2");
		scores.FailedMissionText = Make<Text>("t3");
		scores.CompletekillsText = Make<Text>("t4");
		scores.CompleteheadshotsText = Make<Text>("t5");
		scores.CompleteMissionText = Make<Text>("t6");
		return level;
	}

	// What a guard and a tank share: animation, navigation, a body and a weapon aimed from itself.
	protected EnemyAttack Enemy(string name, float z = 0)
	{
		GameObject enemy = Make(name, 0, z);
		enemy.AddComponent<Animator>();
		enemy.AddComponent<AnimationController>();
		enemy.AddComponent<NavMeshAgent>();
		enemy.AddComponent<Navigationer>().points = new Transform[0];
		enemy.AddComponent<CharacterController>();
		EnemyAttack attack = enemy.AddComponent<EnemyAttack>();
		attack.muzzle = Hidden("muzzle");
		attack.forward = enemy.transform;
		attack.bulletTracer = Make<ParticleEmitter>("tracer");
		return attack;
	}

	protected PlaySound Click()
	{
		Make<AudioSource>("click");
		// Make<AudioSource> returns the component, so the object just made is taken as the
		// record's last entry and PlaySound is added beside it.
		return built[built.Count - 1].AddComponent<PlaySound>();
	}

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			// The finally restores the console even when the action throws, so a failing capture
			// cannot swallow later output.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static void Message(Component target, string name, object value = null) => target.gameObject.SendMessage(name, value);
}

// Records the messages that the HQ briefing sends up its parent chain.
public class Receiver : MonoBehaviour
{
	/// <summary>
	/// Entries keep their arrival order. A GamePaused(true) is stored as "paused True", the way a
	/// bool prints in .NET.
	/// </summary>
	public List<string> messages = new List<string>();

	void ShowInstruction(string id) => messages.Add(id);

	void GamePaused(bool pause) => messages.Add("paused " + pause);
}
