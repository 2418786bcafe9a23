/*
 * Drives the whole game through the host, one test per job. Play gives each test its own data
 * folder and a fresh Host.Start. Do feeds the host command lines such as "press <script>
 * <method>", "slide", "stick", "drag" and "wait <seconds>". The assertions then read the saved XML
 * files, singletons, named scene objects and the lines Host.Screen prints. Where an outcome would
 * hang on how the jets fly, jets or pickups are moved into place by hand. Steps within a test
 * depend on order, since each command acts on the scene the ones before it left.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/DESIGN.md, through the host's scenes and input.
public class JobTests : Play {
	[Fact]
	public void FirstStartSeedsTheRecordsAndPlaysTheMusic() {
		// On first start the host seeds settings.xml and levels.xml in the folder Play named
		// through FLIGHT_DATA_PATH. None of the three levels is complete, and the music already
		// plays at 0.40.
		Assert.Contains("<Music>1</Music>", File.ReadAllText(Path.Combine(data, "settings.xml")));
		Assert.Contains("<Level Id=\"2\">", File.ReadAllText(Path.Combine(data, "levels.xml")));
		Assert.Equal(new[] { false, false, false }, AppManager.Instance.levelComplete);
		Assert.Contains("audio Music Player: music at 0.40", Host.Screen());
	}

	[Fact]
	public void SettingsAreMutedSavedAndKeptThroughARestart() {
		// SetVolumes must run before the sliders are read; it puts the stored sound level, 1, on
		// soundVolumeSlider. After muting, sliding music to 0.5 and saving, the music plays at
		// 0.20.
		Do("press SettingsController SetVolumes");
		Assert.Equal(1f, Get<UISlider>("soundVolumeSlider").value);
		Do("press SettingsController MuteButton_OnClick", "slide musicVolumeSlider 0.5", "press SettingsController SaveVolumes");
		Assert.Contains("audio Music Player: music at 0.20", Host.Screen());

		// A second Host.Start on the same data folder stands for a restart: the saved 0.50 and the
		// muted 0.00 must come back from disk.
		Host.Start();
		Do("press SettingsController SetVolumes");
		Assert.Contains("musicVolumeSlider: slider 0.50", Host.Screen());
		Assert.Contains("soundVolumeSlider: slider 0.00", Host.Screen());
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes() {
		Do("press ClickHandlerHOME OnClick_SETTINGS", "press ClickHandlerHOME OnClick_INFO");
		// These two buttons are checked through the log Play routes Engine.Out to. Removing
		// carriage returns makes the check independent of line endings.
		Assert.Contains("SETTINGS\nINFO\n", log.ToString().Replace("\r", ""));
		// Each pair is a button and the scene Application.loadedLevelName must name afterwards.
		// Every step goes out from Menu and comes back, so the order matters.
		string[][] steps = {
			new[] { "ClickHandlerHOME OnClick_STARTGAME", "LevelSelect" }, new[] { "ClickHandlerHOME OnClick_HOME", "Menu" },
			new[] { "ClickHandlerHOME OnClick_HUD", "HUD" }, new[] { "ClickHandlerHUD OnClick_HOME", "Menu" },
			new[] { "ClickHandlerHOME OnClick_BRIEF", "Brief" }, new[] { "ClickHandlerHOME OnClick_BRIEF_TO_HOME", "Menu" },
		};
		foreach (string[] step in steps) {
			Do("press " + step[0]);
			Assert.Equal(step[1], Application.loadedLevelName);
		}

		// The arguments are level index, score, rank, kills and time, in the order RuleTests reads
		// them back.
		AppManager.Instance.SaveData(1, 300, Rank.Pilot, 3, 100);
		Do("press AppManager ResetLevelInfo");
		Assert.False(AppManager.Instance.levelComplete[1]);
		Assert.Contains("<highscore>0</highscore>", File.ReadAllText(Path.Combine(data, "levels.xml")));
	}

	[Fact]
	public void LevelSelectShowsRecordsOpensTheNextLevelAndStartsIt() {
		// Index 0 saved with 700 points as Warrior: the list pads the score to 0700 and shows
		// sprite rank3, while Cadet is rank1 below.
		AppManager.Instance.SaveData(0, 700, Rank.Warrior, 7, 45);
		Do("press ClickHandlerHOME OnClick_STARTGAME");
		string[] screen = Host.Screen().ToArray();
		Assert.Contains("highscoreLabels0: \"HIGHSCORE: 0700\"", screen);
		Assert.Contains("rankLabels0: \"WARRIOR\"", screen);
		Assert.Contains("rankSprites0: sprite rank3", screen);
		// A finished level hides its start label. The next level shows its start label but no
		// highscore, the one after stays off, and the intro label is gone.
		Assert.False(Shown("startLabels0"));
		Assert.True(Shown("startLabels1") && !Shown("highscoreLabels1"));
		Assert.Contains("buttons2: button off", screen);
		Assert.DoesNotContain("buttons1: button off", screen);
		Assert.False(Shown("startLabels2"));
		Assert.False(Shown("introLabel"));

		// Level two opens straight on its start panel, where level one opens on its tutorial.
		Do("press LevelSelectController LevelTwoButton_OnClick");
		Assert.Equal("DogFightingDemo", Application.loadedLevelName);
		Assert.Equal("2", Text("levelNumberLabel"));
		Assert.True(Shown("startGamePanel"));
	}

	[Fact]
	public void ALevelShowsItsTutorialThenIntroThenTheJetsAndCountdown() {
		OpenLevel("LevelOneButton_OnClick");
		Assert.True(Shown("tutorialPanel"));
		Assert.Equal("FLY", Text("titleLabel"));
		// The tutorial starts on FLY. Three presses reach RADAR, and a fourth closes it.
		Do("press GamePopupControl LoadTutorialPopup", "press GamePopupControl LoadTutorialPopup", "press GamePopupControl LoadTutorialPopup");
		Assert.Equal("RADAR", Text("titleLabel"));
		Do("press GamePopupControl LoadTutorialPopup");
		Assert.False(Shown("tutorialPanel"));
		Assert.Equal("1", Text("levelNumberLabel"));

		// Two seconds after StartGame the f16GO intro still shows and the three-minute clock has
		// not moved. Two seconds later the intro is gone and the clock reads 02:59.
		Do("press GamePopupControl StartGame", "wait 2");
		Assert.True(Shown("f16GO"));
		Assert.Equal("03:00", Text("timeLabel"));
		Do("wait 2");
		Assert.False(Shown("f16GO"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("02:59", Text("timeLabel"));
		Assert.Equal(5, EnemyManager.Instance.enemies.Count);
		Assert.Contains(Host.Screen(), line => line.StartsWith("radar blip at"));
		Assert.Contains("scoreLabelReference: \"SCORE: 0000\"", Host.Screen());
	}

	[Fact]
	public void CombatFliesLocksFiresAndDownsAJet() {
		FlyLevelOne();
		Transform player = Player.Instance.transform;
		// Holding the stick fully along x for 2 s must turn the yaw to between 1 and 180 degrees.
		// "up" releases the stick.
		Do("stick controlJoystick 1 0", "wait 2");
		Assert.InRange(player.eulerAngles.y, 1, 180);
		Assert.True(player.position.z > 100);
		Do("stick controlJoystick up");

		// The jet sits 100 units straight behind the player, facing the same way, so the player is
		// ahead of it. Within 0.1 s the jet must lock on and fire.
		GameObject jet = EnemyManager.Instance.enemies[0];
		jet.transform.position = player.position - player.forward * 100;
		jet.transform.rotation = player.rotation;
		Do("wait 0.1");
		Assert.True(jet.GetComponent<Enemy>().lockedOnTarget);
		Assert.True(jet.GetComponent<Enemy>().leftGun.emit);
		Assert.Contains("sound " + jet.name + ": gunSound at 1.00", Host.Screen());

		ShootFirstJet();
		// One missile means one kill, 100 points, and four jets left in the list and on the radar.
		Assert.Equal(1, Player.Instance.EnemiesDowned);
		Assert.Equal("SCORE: 0100", Text("scoreLabelReference"));
		Assert.Equal(4, EnemyManager.Instance.enemies.Count);
		Assert.True(Shown("enemyDestroyedLabel"));
		Assert.Equal(4, Host.Screen().Count(line => line.StartsWith("radar blip at")));
	}

	[Fact]
	public void DowningEveryJetWinsSavesAndUnlocksTheNextLevel() {
		FlyLevelOne();
		for (int i = 0; i < 3; i++) ShootFirstJet();
		// The fourth jet flies off 450 ahead, so its missile lands after the last jet is fired at.
		Transform player = Player.Instance.transform;
		EnemyManager.Instance.enemies[0].transform.position = player.position + player.forward * 450;
		EnemyManager.Instance.enemies[0].transform.rotation = player.rotation;
		Do("stick fireJoystick 0 0", "stick fireJoystick up", "wait 2");
		ShootFirstJet();
		// Five kills give 500 points. The waits since StartGame add up to 19.2 s, under the 30 s
		// that RuleTests sets as the TOP GUN limit for level one.
		Do("wait 3.2");
		Assert.True(Shown("levelPassedPanel"));
		Assert.Equal("# of KILLS: 05\n\nSCORE: 0500", Text("levelPassedLabel"));
		Assert.Equal("TOP GUN", Text("rankTextLabel"));
		Assert.Equal("LEVEL 2 UNLOCKED", Text("levelUnlockLabel"));
		Assert.True(AppManager.Instance.levelComplete[0]);
		Assert.Equal(Rank.TopGun, AppManager.Instance.ranks[0]);

		// LoadNextLevel goes straight into level 2, which holds ten jets. Back in the level
		// select, level 2 shows its start label.
		Do("press GamePopupControl LoadNextLevel");
		Assert.Equal("2", Text("levelNumberLabel"));
		Do("press GamePopupControl StartGame", "wait 8");
		Assert.False(Shown("levelPassedPanel"));
		Assert.Equal(10, EnemyManager.Instance.enemies.Count);
		Do("press GamePopupControl LoadMainMenu", "press ClickHandlerHOME OnClick_STARTGAME");
		Assert.True(Shown("startLabels1"));
	}

	[Fact]
	public void LevelThreePickupsShieldAndHeal() {
		OpenLevel("LevelThreeButton_OnClick");
		Assert.Equal("SHIELD", Text("powerupTitleLabel"));
		// As RuleTests shows, hits cost nothing until the 101st, so each batch of 101 hits takes
		// 0.05 of health.
		Do("press GamePopupControl LoadPowerupTutorial", "press GamePopupControl LoadPowerupTutorial", "press GamePopupControl StartGame", "wait 4");
		Assert.InRange(EnemyManager.Instance.enemies.Count, 10, 19);
		Transform player = Player.Instance.transform;
		for (int i = 0; i < 101; i++) Player.Instance.TakeDamage(player.position + player.forward);
		Assert.Equal(0.95f, Get<UISlider>("healthSliderReference").value, 3);

		// A Health pickup placed on the player is destroyed within 0.1 s, so it reads as false,
		// and health returns to 1.
		GameObject health = Engine.Objects.First(o => o.CompareTag("Health"));
		health.transform.position = player.position;
		Do("wait 0.1");
		Assert.False(health);
		Assert.Equal(1f, Get<UISlider>("healthSliderReference").value, 3);
		Assert.True(Shown("healthParticle"));

		GameObject shield = Engine.Objects.First(o => o.CompareTag("Shield"));
		// Under the shield 101 hits cost nothing. After 3 s the shield is gone and 101 hits cost
		// 0.05 again.
		shield.transform.position = player.position;
		Do("wait 0.1");
		for (int i = 0; i < 101; i++) Player.Instance.TakeDamage(player.position + player.forward);
		Assert.Equal(1f, Get<UISlider>("healthSliderReference").value, 3);
		Do("wait 3");
		for (int i = 0; i < 101; i++) Player.Instance.TakeDamage(player.position + player.forward);
		Assert.Equal(0.95f, Get<UISlider>("healthSliderReference").value, 3);
	}

	[Fact]
	public void TheHudLessonShowsEachSymbolAndThenTheArrow() {
		Do("press ClickHandlerHOME OnClick_HUD", "wait 4");
		Assert.True(Shown("IntroPanel"));
		Assert.False(Shown("plane") || Shown("cockpit") || Shown("animCam"));
		Do("press ClickHandlerHUD OnClick_NEXT", "wait 0.5");
		Assert.StartsWith("Tap a symbol", Text("uilabelIntro"));
		// A symbol press loads its texture, starts the typewriter and greys its button area. Six
		// seconds later the text is complete.
		Do("press ClickHandlerHUD OnClick_PITCHLADDER", "wait 0.2");
		Assert.Equal("pitchladder", Get<UITexture>("uitexture").mainTexture.name);
		Assert.StartsWith("PITCH LADDER", Text("uilabel"));
		Assert.True(Get<TypewriterEffect>("uilabel").isWriting);
		Assert.Contains("buttonAreaArray0: sprite area colour 0.50 0.50 0.50 1.00", Host.Screen());
		Do("wait 6");
		Assert.EndsWith("artificial horizon.", Text("uilabel"));
		Assert.Equal("", Text("uilabelIntro"));

		foreach (string key in new[] { "FLIGHTPATH", "LOADFACTOR", "AIRSPEED", "MACH", "HEADING", "BANKANGLE", "ALTITUDE", "RADIO" }) Do("press ClickHandlerHUD OnClick_" + key);
		Do("press HUDManager ShowButtons");
		// After eight other symbols the arrow and the tenth button are still hidden; they appear
		// only once NAVIGATION has been shown.
		Assert.False(Shown("arrow") || Shown("buttonObjectArray9"));
		Do("press ClickHandlerHUD OnClick_NAVIGATION", "wait 1");
		Assert.Equal("NAVIGATION \nSteering between checkpoints.", Text("uilabel"));
		Do("press HUDManager ShowButtons");
		Assert.True(Shown("arrow") && Shown("buttonObjectArray9"));
	}

	[Fact]
	public void TheHudQuizScoresDropsDownsPlanesAndStartsOver() {
		Do("press ClickHandlerHOME OnClick_HUD", "wait 4", "press ClickHandlerHUD OnClick_NEXT", "press ClickHandlerHUD OnClick_TEST", "wait 1");
		Assert.True(Shown("activePanel"));
		Assert.StartsWith("Drag and drop", Text("textLabel"));
		int planes = Engine.Objects.Count(o => o.name == "enemyPrefab(Clone)");
		Assert.Equal(3, planes);

		// Dropping item 0 on area 1 counts as a miss: the item is switched off and the missed
		// label fades. The 2.1 s waits let each drop finish.
		Do("drag dragDropItemArray0 dropAreaArray1");
		Assert.False(Get<DragDropItemTest>("dragDropItemArray0").enabled);
		Assert.True(Get<TweenAlpha>("missedLabel").enabled);
		Do("drag dragDropItemArray0 dropAreaArray0");
		Assert.True(Shown("dragDropItemArray0"));
		Do("wait 2.1", "drag dragDropItemArray0 dropAreaArray0", "wait 2.1");
		Assert.False(Shown("dragDropItemArray0"));
		Assert.Equal(planes - 1, Engine.Objects.Count(o => o.name == "enemyPrefab(Clone)"));

		for (int i = 1; i < 10; i++) Do("drag dragDropItemArray" + i + " dropAreaArray" + i, "wait 2.1");
		Assert.True(Shown("endPanel"));
		// Item 0's correct drop plus nine more gives a streak of 10 with one miss. After RETRY a
		// clean round reports 0 misses.
		Assert.Equal("Longest Streak: 10\n\nTotal misses: 1", Text("endLabel"));

		Do("press ClickHandlerHUD OnClick_RETRY");
		Assert.True(Shown("activePanel") && Shown("dragDropItemArray0") && !Shown("endPanel"));
		Do("wait 1");
		for (int i = 0; i < 10; i++) Do("drag dragDropItemArray" + i + " dropAreaArray" + i, "wait 2.1");
		Assert.True(Shown("endLabel"));
		Assert.Equal("Longest Streak: 10\n\nTotal misses: 0", Text("endLabel"));
		Do("press ClickHandlerHUD OnClick_HUDFROMTEST");
		Assert.True(Shown("hudFamPanel") && !Shown("hudTestPanel"));
	}

	[Fact]
	public void TheBriefTypesAndAClickShowsItAll() {
		Do("press ClickHandlerHOME OnClick_BRIEF", "wait 0.1");
		// 0.1 s into the brief only part of mText is visible; one PopupClick shows all of it.
		string whole = Get<TypewriterEffect>("typewriterEffect").mText;
		Assert.True(Text("typewriterEffect").Length < whole.Length);
		Do("press PopupClick OnClick");
		Assert.Equal(whole, Text("typewriterEffect"));
		Do("press ClickHandlerHOME OnClick_BRIEF_TO_HOME");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheScenesHelperPartsDoTheirWork() {
		Do("press EnableDisable Disable");
		Assert.False(Shown("musicVolumeSlider"));
		Do("press EnableDisable Enable");
		Assert.True(Shown("musicVolumeSlider"));
		Assert.Equal("TOP GUN", Rank.TopGun.toDescription());
		Assert.Equal("rank1", Rank.Cadet.toSpriteString());

		OpenLevel("LevelTwoButton_OnClick");
		Rect inset = Get<GUITexture>("controlJoystick").pixelInset;
		// The test expects x scaled by 1024/960 and height by 768/640: 20 becomes about 21.33 and
		// 150 becomes 180.
		Assert.Equal(new[] { 20 * 1024 / 960f, 150 * 768 / 640f }, new[] { inset.x, inset.height });
		Assert.NotNull(Get<BoxCollider>("StartButton"));
		BoxCollider radarBox = Get<BoxCollider>("Player");
		Assert.Equal(radarBox.size.x, radarBox.size.y);
		Vector3 camera = Get<CameraFollow>("CameraFollow").transform.position;
		Do("press GamePopupControl StartGame", "wait 1");
		// One second after StartGame the follow camera must be nearer f16GO than it was before the
		// start.
		Assert.True(Vector3.Distance(Get<CameraFollow>("CameraFollow").transform.position, Obj("f16GO").transform.position) < Vector3.Distance(camera, Obj("f16GO").transform.position));

		Do("press GamePopupControl LoadMainMenu", "press ClickHandlerHOME OnClick_HUD", "wait 1");
		Transform cam = Obj("animCam").transform;
		Assert.True(Vector3.Angle(cam.forward, Obj("plane").transform.position - cam.position) < 60);
		Do("wait 3", "press ClickHandlerHUD OnClick_NEXT", "press ClickHandlerHUD OnClick_TEST", "wait 1", "drag dragDropItemArray0 dropAreaArray0", "wait 0.5");
		// A correct quiz drop leaves an explosion, which is gone within the next second.
		Assert.Contains(Engine.Objects, o => o.name == "explosionPrefab(Clone)");
		Do("wait 1");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "explosionPrefab(Clone)");
	}
}
