/*
 * Exercises level flow: missions completed by clearing enemies or entering a zone, failure when
 * the player's hp reaches zero, per-level setup from a saved value, climbing, and the splatter
 * timer. Mission builds a briefing under a Receiver so the completion instruction can be checked
 * as a message. Level supplies the LevelControl panels and GameScores texts that completion and
 * failure fill.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	MissionCompletionHandler Mission(params GameObject[] enemies)
	{
		Receiver hud = Make<Receiver>("hud");
		// The briefing sits under the Receiver, so the "done" instruction sent on completion is
		// recorded there.
		Make<GHQCommunication>("hq").transform.parent = hud.transform;
		MissionCompletionHandler mission = Make<MissionCompletionHandler>("mission");
		mission.inst = new Instruction { instructionID = "done" };
		mission.Enemies = enemies;
		return mission;
	}

	[Fact]
	public void MissionCompletesWhenEveryListedEnemyIsGone()
	{
		LevelControl level = Level();
		GameObject first = Make("guard 1"), second = Make("guard 2");
		Mission(first, second);
		Play();
		// Loaded level 12 and a saved currentLevel of 4 lead to mission text "11" and a saved
		// currentLevel of 11 once both guards are destroyed.
		Application.LoadLevel(12);
		PlayerPrefs.SetInt("currentLevel", 4);

		// Destroying only the first guard leaves the mission open after half a second.
		Object.Destroy(first);
		Engine.Run(0.5f);
		Assert.False(level.completePanel.activeSelf);
		Object.Destroy(second);
		Engine.Run(0.5f);
		Assert.Equal(GameStatus.Clear, level.status);
		Assert.True(level.completePanel.activeSelf);
		Assert.Equal(new[] { "done" }, GameObject.Find("hud").GetComponent<Receiver>().messages);
		GameScores scores = GameScores.instance;
		Assert.Equal(new[] { "0", "0", "11" }, new[] { scores.CompletekillsText.text, scores.CompleteheadshotsText.text, scores.CompleteMissionText.text });
		Assert.Equal(11, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void MissionCompletesThroughTheZoneOnlyForThePlayerWhileTriggerIsSet()
	{
		LevelControl level = Level();
		FPSPlayer player = Player();
		MissionCompletionHandler zone = Mission(Make("guard"));
		zone.levelCounter = 2;
		Play();
		// With level 2 loaded, the mission text reads "01" and the saved 3 is left unchanged.
		Application.LoadLevel(2);
		PlayerPrefs.SetInt("currentLevel", 3);

		// Entry is ignored until trigger is set, and even then a collider without the Player tag
		// is ignored.
		Message(zone, "OnTriggerEnter", player.GetComponent<Collider>());
		Assert.NotEqual(GameStatus.Clear, level.status);
		zone.trigger = true;
		Message(zone, "OnTriggerEnter", Make<Collider>("rock"));
		Assert.NotEqual(GameStatus.Clear, level.status);
		Message(zone, "OnTriggerEnter", player.GetComponent<Collider>());
		Assert.Equal(GameStatus.Clear, level.status);
		Assert.Equal("01", GameScores.instance.CompleteMissionText.text);
		Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void MissionFailsOnceWhenThePlayersHitPointsReachZero()
	{
		LevelControl level = Level();
		DamageManager damage = Player().GetComponent<DamageManager>();
		Play();
		// Level 3 gives "02" in the failed mission text.
		Application.LoadLevel(3);

		// Each hp write is checked with no engine step, so failure follows from the write itself;
		// hp 1 is not enough.
		damage.hp = 1;
		Assert.False(level.failedPanel.activeSelf);
		damage.hp = 0;
		Assert.Equal(GameStatus.Failed, level.status);
		Assert.True(level.failedPanel.activeSelf);
		GameScores scores = GameScores.instance;
		Assert.Equal(new[] { "0", "0", "02" }, new[] { scores.FailedkillsText.text, scores.FailedheadshotsText.text, scores.FailedMissionText.text });
		// With status put back to Playing, a further drop to -1 does not fail the mission again.
		level.status = GameStatus.Playing;
		damage.hp = -1;
		Assert.Equal(GameStatus.Playing, level.status);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void LevelSetUpPlacesThePlayerAndWakesItsEnemiesOnce(int savedLevel)
	{
		// Saved 0 wakes only e0 and leaves the player at the origin. Saved 1 wakes e1 to e3 and
		// moves the player to level two's spot at x 40, facing 90 degrees.
		PlayerPrefs.SetInt("Level1", savedLevel);
		LevelManager manager = Make<LevelManager>("level manager");
		manager.enemyToBeActive = new[] { Hidden("e0"), Hidden("e1"), Hidden("e2"), Hidden("e3") };
		manager.Playertransform = Make("player").transform;
		manager.LevelTwoTransform = Make("level two", 40, 40).transform;
		manager.LevelTwoTransform.Rotate(0, 90, 0);
		Play();
		Engine.Step(0.1f);

		bool two = savedLevel == 1;
		Assert.Equal(new[] { !two, two, two, two }, System.Array.ConvertAll(manager.enemyToBeActive, e => e.activeSelf));
		Assert.Equal(two ? 40 : 0, manager.Playertransform.position.x);
		Assert.Equal(two ? 90 : 0, manager.Playertransform.eulerAngles.y, 2);

		// Moving the player and putting the woken enemy to sleep before another step shows that
		// the setup does not run again.
		manager.Playertransform.position = new Vector3(5, 0, 5);
		manager.enemyToBeActive[savedLevel].SetActive(false);
		Engine.Step(0.1f);
		Assert.Equal(5, manager.Playertransform.position.x);
		Assert.False(manager.enemyToBeActive[savedLevel].activeSelf);
	}

	[Fact]
	public void ClimbingThroughTheZoneAndTheButtonTakesThePlayerToTheTop()
	{
		FPSPlayer player = Player();
		CameraClimber zone = Make<CameraClimber>("zone");
		zone.top = Make("top", 3, 7);
		LeanDownOrUp lean = Make<LeanDownOrUp>("lean");
		lean.player = player.gameObject;
		GUIEvents buttons = Make<GUIEvents>("buttons");
		Play();
		Collider body = player.GetComponent<Collider>();

		// The player leaves the zone before ClimbNow, so the press does nothing except clear
		// climbNow.
		Message(zone, "OnTriggerEnter", body);
		Message(zone, "OnTriggerExit", body);
		buttons.ClimbNow();
		Engine.Run(0.1f);
		Assert.Equal(0, player.transform.position.z);
		Assert.False(CameraClimber.climbNow);

		Message(zone, "OnTriggerEnter", Make<Collider>("rock"));
		Assert.False(CameraClimber.canClimb);
		// Only the tagged player enables climbing, and its entry records the zone as
		// LeanDownOrUp.From.
		Message(zone, "OnTriggerEnter", body);
		Assert.True(CameraClimber.canClimb);
		Assert.Same(zone.gameObject, LeanDownOrUp.From);
		buttons.ClimbNow();
		Engine.Run(0.1f);
		// The climb places the player exactly on top at (3, 0, 7) and clears both flags.
		Assert.Equal(zone.top.transform.position, player.transform.position);
		Assert.False(CameraClimber.canClimb || LeanDownOrUp.climb);
	}

	[Fact]
	public void SplatterTurnsOffThreeSecondsAfterItShows()
	{
		Image splatter = Splatter();
		Make<SplatterOff>("splatter off");
		Play();
		// One second passes before the splatter shows, so the timer is measured from showing, not
		// from start: it is on at 3.9 s and off by 4.1 s.
		Engine.Run(1);
		splatter.enabled = true;
		Engine.Run(2.9f);
		Assert.True(splatter.enabled);
		Engine.Run(0.2f);
		Assert.False(splatter.enabled);
	}
}
