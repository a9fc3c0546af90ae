/*
 * Checks the interface scripts by building each screen from its parts, waking it with Play and
 * asserting what a player would see. The checks cover messages reaching a parent Receiver, panel
 * visibility, Time.timeScale, saved PlayerPrefs, loaded level numbers, chosen sprites, and what
 * Output captures from engine calls such as quit or open. Some tests set static flags such as
 * IndicatorDistance.isShowingMap and put them back at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests : GameTest
{
	[Fact]
	public void BriefingSendsInstructionsInOrderAfterTheirDelaysAndLocksForTheSniperShow()
	{
		Receiver hud = Make<Receiver>("hud");
		GHQCommunication hq = Make<GHQCommunication>("hq");
		// The briefing sends its instructions up its parent chain, so parenting it under the
		// Receiver is what lets the hud record them.
		hq.transform.parent = hud.transform;
		// Delays add up: a arrives at 1 s and b 2 s after that, at 3 s. The checks at 1.1, 2.6 and
		// 3.2 s bracket those times.
		hq.ground_instructions = new[] { new Instruction { instructionID = "a", delay = 1 }, new Instruction { instructionID = "b", delay = 2 } };
		hq.heli_instructions = new[] { new Instruction { instructionID = "c", delay = 0.5f } };
		GameObject sniper = Make("sniper camera");
		sniper.tag = "SniperCamera";
		sniper.AddComponent<Camera>().enabled = false;
		sniper.AddComponent<Animator>();
		Play();

		// Starting the ground queue locks controls and turns the sniper camera on at once, before
		// any instruction is sent.
		hq.UpdateGroundInstructionQueue();
		Assert.True(InputControl.lockControls && sniper.GetComponent<Camera>().enabled);
		Assert.Empty(hud.messages);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "a" }, hud.messages);
		Engine.Run(1.5f);
		Assert.Single(hud.messages);
		Engine.Run(0.6f);
		Assert.Equal(new[] { "a", "b" }, hud.messages);
		// The sniperShow flag is still off at 26.7 s and on by 27.2 s after the queue started.
		Engine.Run(23.5f);
		Assert.False(sniper.GetComponent<Animator>().GetBool("sniperShow"));
		Engine.Run(0.5f);
		Assert.True(sniper.GetComponent<Animator>().GetBool("sniperShow"));

		// The heli queue's single instruction c, with delay 0.5 s, has arrived by 0.6 s.
		// PauseGHQ(true) then adds "paused True" after it.
		hq.UpdateHeliInstructionQueue();
		Engine.Run(0.6f);
		hq.UnLockControls();
		hq.PauseGHQ(true);
		Assert.Equal(new[] { "a", "b", "c", "paused True" }, hud.messages);
		Assert.False(InputControl.lockControls);
	}

	[Fact]
	public void IntroPlaysAudioOnlyWithSfxHandsOverAnimatorsThenStartsPlayAndResumes()
	{
		LevelControl level = Level();
		GHQCommunication hq = Make<GHQCommunication>("hq");
		GameStartManger silent = Make<GameStartManger>("silent intro");
		silent.gameObject.AddComponent<AudioSource>();
		Play();
		// SFX has not been set in this test yet, so the first intro stays silent.
		Assert.False(silent.GetComponent<AudioSource>().isPlaying);

		// Saving SFX 1 before the second intro is built makes its audio play once Play wakes it.
		// This second Play wakes only the objects built since the first.
		PlayerPrefs.SetInt("SFX", 1);
		GameStartManger intro = Make<GameStartManger>("intro");
		intro.gameObject.AddComponent<AudioSource>();
		Animator eyes = intro.gameObject.AddComponent<Animator>();
		intro.anim = Make<Animator>("stand up");
		intro.anim.enabled = false;
		intro.menu = Make("menu");
		intro.gamePlay = Hidden("gameplay");
		Play();
		Assert.True(intro.GetComponent<AudioSource>().isPlaying);

		// eyeSimulationEnded hands over from the intro's own Animator to the stand-up one.
		Message(intro, "eyeSimulationEnded");
		Assert.True(!eyes.enabled && intro.anim.enabled);
		// Time is frozen first, so the later check for 1 shows that standupEnded restored it.
		Time.timeScale = 0;
		Message(intro, "standupEnded");
		Engine.Step(0.1f);
		Assert.True(intro.gamePlay.activeSelf);
		Assert.Equal(GameStatus.Playing, level.status);
		Assert.Equal(1, Time.timeScale);
		// After the hand-over, neither the menu nor the intro object can be found by name.
		Assert.Null(GameObject.Find("menu"));
		Assert.Null(GameObject.Find("intro"));

		// Any intro instance answers sniperShowEnded, so the silent one is used to show that it
		// unlocks controls and sets Resume.
		InputControl.lockControls = true;
		Message(silent, "sniperShowEnded");
		Assert.False(InputControl.lockControls);
		Assert.Equal(GameStatus.Resume, level.status);
	}

	[Fact]
	public void InGameButtonsPauseResumeRestartShowTheMapClimbAndOpenMore()
	{
		LevelControl level = Level();
		PlaySound click = Click();
		GUIEvents buttons = Make<GUIEvents>("buttons");
		Play();
		// Loading level 3 first gives Restart a level to reload, which shows in the captured
		// "level 3 loaded".
		Application.LoadLevel(3);

		// Pause runs before SFX is set, so its click stays silent, while Resume after SFX is set
		// plays it.
		buttons.Pause();
		Assert.False(click.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.True(level.pausePanel.activeSelf);
		PlayerPrefs.SetInt("SFX", 1);
		buttons.Resume();
		Assert.True(click.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, Time.timeScale);
		Assert.False(level.pausePanel.activeSelf);
		// Time is frozen again to show that Restart sets it back to 1.
		Time.timeScale = 0;
		Assert.Contains("level 3 loaded", Output(buttons.Restart));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameStatus.Restart, level.status);

		buttons.ShowMap(true);
		Assert.True(IndicatorDistance.isShowingMap && level.mapPanel.activeSelf);
		buttons.ShowMap(false);
		Assert.False(IndicatorDistance.isShowingMap || level.mapPanel.activeSelf);
		CameraClimber.climbNow = false;
		buttons.ClimbNow();
		Assert.True(CameraClimber.climbNow);
		// More_Click asks the engine to open a web address, which shows in the captured output.
		Assert.Contains("[engine] open https://", Output(buttons.More_Click));
	}

	[Fact]
	public void MenuButtonsSwitchPanelsSaveSoundMuteMusicPlayTheMapAndQuit()
	{
		Click();
		GUIEvents buttons = Make<GUIEvents>("buttons");
		MenuGUIManager menu = Make<MenuGUIManager>("menu");
		menu.gameObject.AddComponent<AudioSource>();
		menu.mainPanel = Make("main");
		menu.levelPanel = Hidden("levels");
		menu.settingsPanel = Hidden("settings");
		menu.quitPanel = Hidden("quit");
		menu.loadingPanel = Hidden("loading");
		GUIlevelManager levels = Make<GUIlevelManager>("level select");
		levels.levelButtons = new[] { Make<Image>("level 1").gameObject };
		levels.unlocked = levels.current = new[] { new Sprite() };
		levels.levelSlider = Make<Slider>("slider");
		Play();
		Engine.Step(0.1f);

		buttons.MenuStartButton_Click();
		Assert.True(!menu.mainPanel.activeSelf && menu.levelPanel.activeSelf);
		buttons.MenuBackButton_Click();
		Assert.True(menu.mainPanel.activeSelf && !menu.levelPanel.activeSelf);
		buttons.MenuSettings_click();
		Assert.True(!menu.mainPanel.activeSelf && menu.settingsPanel.activeSelf);
		// The default of 5 in GetInt would come back if nothing had been written, so reading 0
		// proves the button saved it.
		buttons.MenuSound_click(false);
		Assert.Equal(0, PlayerPrefs.GetInt("SFX", 5));
		buttons.MenuSound_click(true);
		Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
		buttons.MenuMusic_click(false);
		Assert.True(menu.GetComponent<AudioSource>().mute);
		buttons.MenuMusic_click(true);
		Assert.False(menu.GetComponent<AudioSource>().mute);

		// The quit panel is opened by hand so QuitNo can be seen closing it and the settings panel
		// and returning to the main panel, without quitting.
		menu.quitPanel.SetActive(true);
		Assert.DoesNotContain("quit", Output(buttons.MenuQuitNo_click));
		Assert.True(menu.mainPanel.activeSelf && !menu.quitPanel.activeSelf && !menu.settingsPanel.activeSelf);
		Assert.Contains("[engine] quit", Output(buttons.MenuQuitYes_click));

		// With no level picked, MapPlay shows the loading panel and loads level 2.
		buttons.MapPlay_click();
		Assert.True(menu.loadingPanel.activeSelf);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LevelSelectUnlocksFromTheSaveRefusesLockedLevelsAndFillsTheSliderOnLoad()
	{
		// A saved currentLevel of 1 gives button one the unlocked sprite, button two the current
		// one and button three none.
		PlayerPrefs.SetInt("currentLevel", 1);
		GUIlevelManager levels = Make<GUIlevelManager>("level select");
		Image[] buttons = { Make<Image>("1"), Make<Image>("2"), Make<Image>("3") };
		levels.levelButtons = System.Array.ConvertAll(buttons, b => b.gameObject);
		levels.unlocked = new[] { new Sprite(), new Sprite(), new Sprite() };
		levels.current = new[] { new Sprite(), new Sprite(), new Sprite() };
		levels.levelSlider = Make<Slider>("slider");
		Play();
		Engine.Step(0.1f);

		Assert.Equal(new[] { levels.unlocked[0], levels.current[1], null }, System.Array.ConvertAll(buttons, b => b.sprite));
		// Picking level 3, whose button has no sprite, leaves selectedLevelIndex reading 2.
		levels.selectLevel(3);
		Assert.Equal(2, levels.selectedLevelIndex);
		// Picking level 1 moves the current sprite to button one and the unlocked one to button
		// two.
		levels.selectLevel(1);
		Assert.Equal(new[] { levels.current[0], levels.unlocked[1], null }, System.Array.ConvertAll(buttons, b => b.sprite));

		// The slider reads 0 until loading starts and 1 one step later, when level 2 has loaded.
		Assert.Equal(0, levels.levelSlider.value);
		levels.loadSelectedLevel();
		Engine.Step(0.1f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, levels.levelSlider.value);
	}

	[Fact]
	public void HudShowsAmmoReloadWeaponGunPanelStanceClimbAndPick()
	{
		GUIUpdatePlayMode hud = Make<GUIUpdatePlayMode>("hud");
		hud.btn_zoom = Make<Button>("zoom");
		hud.btn_reload = Make<Button>("reload");
		hud.btn_stand = Make("stand");
		hud.btn_crouch = Make("crouch");
		hud.btn_climb = Make<Button>("climb");
		hud.sldr_reload = Make<Slider>("reload slider");
		hud.btn_taptopick = Make("pick");
		hud.GunsPanel = Make("guns");
		hud.Guns = new[] { new Sprite(), new Sprite() };
		hud.currentWeapon = Make<Image>("weapon");
		hud.txt_ammo = Make<Text>("ammo");
		hud.playerWeapons = Make<PlayerWeapons>("weapons");
		hud.playerWeapons.weaponOrder = new[] { Make("knife"), Make("pistol"), Make("rifle") };
		WeaponBehavior rifle = hud.playerWeapons.weaponOrder[2].AddComponent<WeaponBehavior>();
		rifle.bulletsLeft = 12;
		rifle.ammo = 60;
		rifle.bulletsToReload = 30;
		hud.playerWeapons.weaponOrder[1].AddComponent<WeaponBehavior>();
		hud.playerWeapons.weaponOrder[0].AddComponent<WeaponBehavior>();
		hud.playerWeapons.currentWeapon = 2;
		hud.fpsRigidBodyWalker = Make<FPSRigidBodyWalker>("player");
		Play();
		Engine.Step(0.1f);

		// The rifle at weaponOrder 2 is current: its 12 rounds and 60 spare show as "12/60", and
		// the slider reads 12 / 30 = 0.4 against bulletsToReload.
		Assert.Equal("12/60", hud.txt_ammo.text);
		Assert.Equal(0.4f, hud.sldr_reload.value, 3);
		// Guns is indexed one below weaponOrder here: the rifle at 2 shows Guns[1], and the pistol
		// at 1 later shows Guns[0].
		Assert.Same(hud.Guns[1], hud.currentWeapon.sprite);
		Assert.True(hud.GunsPanel.activeSelf && hud.btn_zoom.interactable && hud.btn_reload.interactable);
		Assert.True(!hud.btn_stand.activeSelf && hud.btn_crouch.activeSelf);
		Assert.False(hud.btn_climb.gameObject.activeSelf || hud.btn_taptopick.activeSelf);

		// The pistol, whose WeaponBehavior keeps its defaults, empties the ammo text and disables
		// zoom and reload. Crouching swaps stand for crouch, and the two static flags bring up the
		// climb and pick buttons.
		hud.playerWeapons.currentWeapon = 1;
		hud.fpsRigidBodyWalker.crouched = true;
		CameraClimber.canClimb = InputControl.isPickable = true;
		Engine.Run(0.5f);
		Assert.Equal("", hud.txt_ammo.text);
		Assert.Same(hud.Guns[0], hud.currentWeapon.sprite);
		Assert.False(hud.btn_zoom.interactable || hud.btn_reload.interactable);
		Assert.True(hud.btn_stand.activeSelf && !hud.btn_crouch.activeSelf);
		Assert.True(hud.btn_climb.gameObject.activeSelf && hud.btn_taptopick.activeSelf);

		// The knife is checked after the hud is switched off and on again. The guns panel is then
		// hidden and the slider reads full.
		hud.playerWeapons.currentWeapon = 0;
		hud.gameObject.SetActive(false);
		hud.gameObject.SetActive(true);
		Engine.Run(0.5f);
		Assert.False(hud.GunsPanel.activeSelf);
		Assert.Equal(1, hud.sldr_reload.value);
		InputControl.isPickable = false;
	}

	[Fact]
	public void HealthIndicatorShowsTheSpriteForTheHitPointsLeft()
	{
		FPSPlayer player = Player();
		HealthScript health = Make<HealthScript>("health");
		health.healthImages = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		health.currentIndicator = Make<Image>("indicator");
		Play();
		// Each pair is hit points and the expected sprite index: 100 gives 0, 50 and 30 both give
		// 3, and 0 gives 4.
		foreach ((float hitPoints, int image) in new[] { (100f, 0), (50f, 3), (30f, 3), (0f, 4) })
		{
			player.hitPoints = hitPoints;
			Engine.Step(0.1f);
			Assert.Same(health.healthImages[image], health.currentIndicator.sprite);
		}
	}

	[Fact]
	public void MapMarkersShowNearThePlayerOrWithTheMapOpen()
	{
		Player();
		// The marker is a child of the enemy, so moving the enemy moves it. It is shown at 10
		// units from the player and hidden at 25, while the far marker at 30 starts hidden and an
		// open map shows both.
		GameObject enemy = Make("enemy", 0, 10);
		IndicatorDistance marker = Make<IndicatorDistance>("marker");
		marker.transform.parent = enemy.transform;
		SpriteRenderer sprite = marker.gameObject.AddComponent<SpriteRenderer>();
		ParticleRenderer far = Make<ParticleRenderer>("far marker", 0, 30);
		far.gameObject.AddComponent<IndicatorDistance>();
		Play();

		Engine.Step(0.1f);
		Assert.True(sprite.enabled);
		Assert.False(far.enabled);
		enemy.transform.position = new Vector3(25, 0, 0);
		Engine.Step(0.1f);
		Assert.False(sprite.enabled);
		IndicatorDistance.isShowingMap = true;
		Engine.Step(0.1f);
		Assert.True(sprite.enabled && far.enabled);
		// The map flag is static, so it is put back for later tests.
		IndicatorDistance.isShowingMap = false;
	}
}
