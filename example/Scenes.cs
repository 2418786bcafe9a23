/*
 * Builds each scene by hand, creating GameObjects, adding components and filling the scripts'
 * public fields with the objects made here. Host registers the five public methods as scene
 * builders. Every object comes from Obj, and Add, Script, Label, Sprite, Button and Fade build on
 * Obj, so names and parenting follow one pattern. Objects that scripts instantiate at runtime are
 * built here first and handed to Engine.Prefab.
 */
using UnityEngine;

// The five scenes and their prefabs, as the editor would have saved them. Each script sits on an object named
// after its class, each object a field holds is named after the field, and the interface lies under "UI Root",
// far from the flying objects. Components wake in the order they are added here.
public static class Scenes {
	/// <summary>
	/// The two arrays are paired by index, and each holds ten entries to match the ten-slot loops
	/// in HUD: symbols[i] names lesson i's sprite and popup texture, and symbolTitles[i] labels
	/// quiz item i.
	/// </summary>
	static readonly string[] symbols = { "pitchladder", "flightpath", "loadfactor", "airspeed", "mach", "heading", "bankangle", "altitude", "radio", "navi" };
	static readonly string[] symbolTitles = { "PITCH LADDER", "FLIGHT PATH", "LOAD FACTOR", "AIRSPEED", "MACH", "HEADING", "BANK ANGLE", "ALTITUDE", "RADAR ALTIMETER", "NAVIGATION" };

	public static void Menu() {
		GameObject music = new GameObject("Music Player");
		// The AudioSource and its clip are added before MusicPlayer, so the clip is already set
		// when MusicPlayer wakes.
		music.AddComponent<AudioSource>().clip = new AudioClip("music");
		music.AddComponent<MusicPlayer>();
		Engine.Prefab(music, "Music Player");

		Transform ui = UIRoot();
		// With a null parent, each script sits on its own root object named after its class.
		Script<AppManager>(null);
		Script<ClickHandlerHOME>(null);
		SettingsController settings = Script<SettingsController>(null);
		// EnableDisable shares the panel that holds both volume sliders, and the slider objects
		// are named after the SettingsController fields they fill.
		UIPanel panel = Add<UIPanel>("EnableDisable", ui);
		panel.gameObject.AddComponent<EnableDisable>();
		settings.musicVolumeSlider = Add<UISlider>("musicVolumeSlider", panel);
		settings.soundVolumeSlider = Add<UISlider>("soundVolumeSlider", panel);
	}

	public static void LevelSelect() {
		Transform ui = UIRoot();
		LevelSelectController levels = Script<LevelSelectController>(null);
		// Each array has one slot per level, three in all, and the loop fills slot i of every
		// array with a button and its four children, named after the field plus i.
		levels.buttons = new UIImageButton[3];
		levels.startLabels = new UILabel[3];
		levels.highscoreLabels = new UILabel[3];
		levels.rankLabels = new UILabel[3];
		levels.rankSprites = new UISprite[3];
		for (int i = 0; i < 3; i++) {
			UIImageButton button = levels.buttons[i] = Add<UIImageButton>("buttons" + i, ui);
			levels.startLabels[i] = Label("startLabels" + i, button, "START");
			levels.highscoreLabels[i] = Label("highscoreLabels" + i, button, "HIGHSCORE: 0000");
			levels.rankLabels[i] = Label("rankLabels" + i, button, "CADET");
			levels.rankSprites[i] = Sprite("rankSprites" + i, button, "rank1");
		}
		levels.introLabel = Label("introLabel", ui, "Start with level 1");
		// The intro label fades from 0 to 1 over a duration of 1, and the tween stays disabled
		// until the controller plays it.
		levels.introAnimation = Fade(levels.introLabel, 0, 1, 1);
		Script<ClickHandlerHOME>(null);
	}

	public static void DogFightingDemo() {
		// The missile prefab has only a Transform; MissileManager moves it itself.
		GameObject missile = new GameObject("missilePrefab");
		Engine.Prefab(missile);

		Transform ui = UIRoot();
		UIPanel tutorialPanel = Add<UIPanel>("tutorialPanel", ui);
		UILabel titleLabel = Label("titleLabel", tutorialPanel, "TITLE");
		UILabel descriptionLabel = Label("descriptionLabel", tutorialPanel, "Description");
		UITexture imageTexture = Add<UITexture>("imageTexture", tutorialPanel);
		imageTexture.gameObject.AddComponent<UIAnchor>();
		imageTexture.gameObject.AddComponent<UIStretch>();
		// NextButton appears on two panels and MenuButton on four, so Host.Find reaches the one on
		// the active panel.
		Button("NextButton", tutorialPanel, "NEXT");

		UIPanel powerupPanel = Add<UIPanel>("powerupPanel", ui);
		UILabel powerupTitleLabel = Label("powerupTitleLabel", powerupPanel, "TITLE");
		UILabel powerupDescriptionLabel = Label("powerupDescriptionLabel", powerupPanel, "Description");
		UITexture powerupImageTexture = Add<UITexture>("powerupImageTexture", powerupPanel);
		Button("NextButton", powerupPanel, "NEXT");

		UIPanel startGamePanel = Add<UIPanel>("startGamePanel", ui);
		UILabel levelNumberLabel = Label("levelNumberLabel", startGamePanel, "1");
		Button("StartButton", startGamePanel, "START");

		UIPanel gameUIPanel = Add<UIPanel>("gameUIPanel", ui);
		UILabel timeLabel = Label("timeLabel", gameUIPanel, "03:00");
		// The flashing GO! label fades from 1 to 0 over 2, and only its tween is kept for
		// GameController.
		UITweener flashingLabel = Fade(Label("flashingLabel", gameUIPanel, "GO!"), 1, 0, 2);
		// The score label and health slider are named after the Player fields that receive them.
		UILabel scoreLabel = Label("scoreLabelReference", gameUIPanel, "SCORE: 0000");
		UISlider healthSlider = Add<UISlider>("healthSliderReference", gameUIPanel);
		UILabel enemyDestroyedLabel = Label("enemyDestroyedLabel", gameUIPanel, "ENEMY DESTROYED");
		UITweener enemyDestroyedTweener = Fade(enemyDestroyedLabel, 1, 0, 2);
		UILabel missileReloadLabel = Label("missileReloadLabel", gameUIPanel, "RELOADING");
		// The reload fade stays on the label object, but its tween is not stored in any field.
		Fade(missileReloadLabel, 1, 0, 1);
		Button("PauseButton", gameUIPanel, "PAUSE");

		UIPanel pausedGamePanel = Add<UIPanel>("pausedGamePanel", ui);
		Button("ResumeButton", pausedGamePanel, "RESUME");
		Button("MenuButton", pausedGamePanel, "MENU");

		UIPanel levelFailedPanel = Add<UIPanel>("levelFailedPanel", ui);
		UILabel levelFailedLabel = Label("levelFailedLabel", levelFailedPanel, "# of KILLS: 00");
		Button("RetryButton", levelFailedPanel, "RETRY");
		Button("MenuButton", levelFailedPanel, "MENU");

		UIPanel levelPassedPanel = Add<UIPanel>("levelPassedPanel", ui);
		UILabel levelPassedLabel = Label("levelPassedLabel", levelPassedPanel, "# of KILLS: 00");
		UILabel rankTextLabel = Label("rankTextLabel", levelPassedPanel, "CADET");
		UISprite rankSprite = Sprite("rankSprite", levelPassedPanel, "rank1");
		UILabel levelUnlockLabel = Label("levelUnlockLabel", levelPassedPanel, "LEVEL 2 UNLOCKED");
		Button("NextLevelButton", levelPassedPanel, "NEXT LEVEL");
		Button("MenuButton", levelPassedPanel, "MENU");

		UIPanel gameCompletePanel = Add<UIPanel>("gameCompletePanel", ui);
		UILabel levelCompleteLabel = Label("levelCompleteLabel", gameCompletePanel, "# of KILLS: 00");
		UILabel levelCompleteRankTextLabel = Label("levelCompleteRankTextLabel", gameCompletePanel, "CADET");
		UISprite levelCompleteRankSprite = Sprite("levelCompleteRankSprite", gameCompletePanel, "rank1");
		Button("MenuButton", gameCompletePanel, "MENU");

		UIPanel leftCracksPanel = Add<UIPanel>("leftCracksPanel", ui);
		UIPanel rightCracksPanel = Add<UIPanel>("rightCracksPanel", ui);
		UIPanel bloodPanel = Add<UIPanel>("bloodPanel", ui);
		Camera uiCamera = Add<Camera>("uiCamera", ui);

		// Player.Awake finds them by name and hides them until the level starts.
		GameObject joysticks = new GameObject("Dual Joysticks");
		// Both sticks are 150 by 150 pixel insets, one in each lower corner, and ResizeGuiTexture
		// receives the 960 by 640 layout they were laid out for.
		Joystick controlJoystick = Stick("controlJoystick", joysticks, new Rect(20, 20, 150, 150));
		Joystick fireJoystick = Stick("fireJoystick", joysticks, new Rect(790, 20, 150, 150));

		GameObject f16 = new GameObject("f16GO");
		Animation f16Anim = f16.AddComponent<Animation>();
		// The intro clip has length 3 and flies the jet from (0,-20,-100) to (0,40,300), past the
		// follow camera placed at (0,10,-60).
		AnimationClip intro = f16Anim.AddClip("F16Intro", 3);
		intro.moves = true;
		intro.from = new Vector3(0, -20, -100);
		intro.to = new Vector3(0, 40, 300);
		CameraFollow follow = Script<CameraFollow>(null);
		follow.gameObject.AddComponent<Camera>();
		follow.transform.position = new Vector3(0, 10, -60);
		follow.target = f16;

		GamePopupControl popups = Script<GamePopupControl>(null);
		popups.f16GO = f16;
		popups.f16Anim = f16Anim;
		// otherAnims is an empty array rather than null.
		popups.otherAnims = new Animation[0];
		popups.uiCamera = uiCamera;
		// The tutorial titles, descriptions and images are paired by index, four of each, and the
		// power-up arrays are paired the same way, two of each.
		popups.titles = new[] { "FLY", "AIM", "FIRE", "RADAR" };
		popups.descriptions = new[] { "Tilt the left stick to fly.", "Turn until a jet is in your sight.", "Hold the right stick to fire.", "The radar shows the jets around you." };
		popups.images = new[] { Tex("controlStick"), Tex("sight"), Tex("fireStick"), Tex("radar") };
		popups.powerupTitles = new[] { "SHIELD", "HEALTH" };
		popups.powerupDescriptions = new[] { "A shield stops all damage for 3 seconds.", "A health pack gives 20 health." };
		popups.powerupImages = new[] { Tex("shield"), Tex("health") };
		popups.tutorialPanel = tutorialPanel;
		popups.powerupPanel = powerupPanel;
		popups.gameUIPanel = gameUIPanel;
		popups.startGamePanel = startGamePanel;
		popups.pausedGamePanel = pausedGamePanel;
		popups.levelFailedPanel = levelFailedPanel;
		popups.levelPassedPanel = levelPassedPanel;
		popups.gameCompletePanel = gameCompletePanel;
		popups.titleLabel = titleLabel;
		popups.descriptionLabel = descriptionLabel;
		popups.imageTexture = imageTexture;
		popups.powerupTitleLabel = powerupTitleLabel;
		popups.powerupDescriptionLabel = powerupDescriptionLabel;
		popups.powerupImageTexture = powerupImageTexture;
		popups.levelNumberLabel = levelNumberLabel;
		popups.levelFailedLabel = levelFailedLabel;
		popups.levelPassedLabel = levelPassedLabel;
		popups.rankTextLabel = rankTextLabel;
		popups.rankSprite = rankSprite;
		popups.levelUnlockLabel = levelUnlockLabel;
		popups.levelCompleteLabel = levelCompleteLabel;
		popups.levelCompleteRankTextLabel = levelCompleteRankTextLabel;
		popups.levelCompleteRankSprite = levelCompleteRankSprite;

		GameObject go = new GameObject("Player");
		// The radar range of 1000 equals the main camera's far clip plane set below, so the radar
		// reaches as far as the camera draws.
		Radar radar = go.AddComponent<Radar>();
		radar.radarTexture = Tex("radar");
		radar.blipTexture = Tex("blip");
		radar.range = 1000;
		go.AddComponent<ColliderController>();
		popups.mainCamera = go.AddComponent<Camera>();
		popups.mainCamera.farClipPlane = 1000;
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		Player player = go.AddComponent<Player>();
		player.fireJoystick = fireJoystick;
		player.enemyDestroyedLabel = enemyDestroyedLabel;
		player.enemyDestroyedTweener = enemyDestroyedTweener;
		player.healthSliderReference = healthSlider;
		player.scoreLabelReference = scoreLabel;
		player.leftCracksPanel = leftCracksPanel;
		player.rightCracksPanel = rightCracksPanel;
		player.bloodPanel = bloodPanel;
		player.missileReloadLabel = missileReloadLabel;
		// Both particle objects are children of the player and start hidden.
		player.shieldParticle = Obj("shieldParticle", go.transform);
		player.shieldParticle.SetActive(false);
		player.healthParticle = Obj("healthParticle", go.transform);
		player.healthParticle.SetActive(false);
		player.missileFiredSound = new AudioClip("missileFiredSound");
		player.warningSound = new AudioClip("warningSound");
		player.glassCrackSound = new AudioClip("glassCrackSound");
		player.lockedOnSound = new AudioClip("lockedOnSound");
		// The flight script moves the Player object itself at speed 60 and steers with the left
		// stick, while the fire stick goes to Player.
		SpaceFlightScript flight = go.AddComponent<SpaceFlightScript>();
		flight.flyer = go;
		flight.speed = 60;
		flight.controlJoystick = controlJoystick;

		EnemyManager enemies = Script<EnemyManager>(null);
		enemies.numberOfWaypoints = 10;
		// EnemyJet registers the jet prefab before EnemyManager receives it.
		enemies.enemyPrefab = EnemyJet();

		GameController game = Script<GameController>(null);
		game.timeLabel = timeLabel;
		game.flashingLabel = flashingLabel;
		// The pickups are trigger boxes tagged Health and Shield, registered as prefabs for
		// GameController.
		game.healthGO = Pickup("healthGO", "Health");
		game.shieldGO = Pickup("shieldGO", "Shield");

		// The missile prefab from the top of this method is what MissileManager.CreateMissile
		// instantiates at the player.
		Script<MissileManager>(null).missilePrefab = missile;
	}

	public static void HUD() {
		GameObject missile = new GameObject("missile");
		missile.AddComponent<Rigidbody>();
		missile.AddComponent<BoxCollider>();
		GameObject explosion = new GameObject("explosionPrefab");
		// The explosion is registered as a prefab before the missile that refers to it, and it
		// carries a destroy delay of 1.
		explosion.AddComponent<DestroyGameObjectWithDelay>().delay = 1;
		Engine.Prefab(explosion);
		missile.AddComponent<TestYourselfMissile>().explosionPrefab = explosion;
		Engine.Prefab(missile);

		// The quiz plane: each clip flies it a short way into its own place in front of the camera.
		GameObject enemy = new GameObject("enemyPrefab");
		Animation anim = enemy.AddComponent<Animation>();
		for (int i = 0; i < 5; i++) {
			AnimationClip clip = anim.AddClip("PlaneAnim" + i, 3);
			clip.moves = true;
			// Clip i ends at x = -120 + 60i and y = 30(i mod 3) - 30 at depth 250 and starts 90
			// left and 20 higher; clip 0 ends at (-120,-30,250) from (-210,-10,250), and clip 4
			// ends at (120,0,250).
			clip.to = new Vector3(-120 + 60 * i, 30 * (i % 3) - 30, 250);
			clip.from = clip.to + new Vector3(-90, 20, 0);
		}
		// The 30-unit box collider is what the quiz missiles can hit.
		enemy.AddComponent<BoxCollider>().size = new Vector3(30, 30, 30);
		enemy.AddComponent<TestYourselfTarget>();
		Engine.Prefab(enemy);

		Transform ui = UIRoot();
		Script<DragDropRoot>(ui);
		// The whole interface of this scene sits under one hidden object, which HUDIntro receives
		// as the only element of objectToSetActive.
		GameObject scene = Obj("objectToSetActive0", ui);
		scene.SetActive(false);
		UIPanel introPanel = Add<UIPanel>("IntroPanel", scene.transform);
		Label("introText", introPanel, "HUD FAMILIARIZATION");
		UIPanel famPanel = Add<UIPanel>("hudFamPanel", scene.transform);
		famPanel.gameObject.SetActive(false);
		UIPanel testPanel = Add<UIPanel>("hudTestPanel", scene.transform);
		testPanel.gameObject.SetActive(false);

		// The plane and the cockpit both start inactive, and the camera looks at the plane.
		GameObject plane = new GameObject("plane");
		plane.SetActive(false);
		GameObject cockpit = new GameObject("cockpit");
		cockpit.SetActive(false);
		GameObject animCam = new GameObject("animCam");
		animCam.transform.position = new Vector3(0, 5, -50);
		animCam.AddComponent<Camera>();
		animCam.AddComponent<targetToLookAt>().target = plane;
		HUDIntro hudIntro = Script<HUDIntro>(null);
		hudIntro.plane = plane;
		hudIntro.cockpit = cockpit;
		hudIntro.animCam = animCam;
		hudIntro.objectToSetActive = new[] { scene };
		// The clip has length 4; SwitchModel fires at 2 and ActivateScene at 3.5, so the model
		// switch always comes before the scene is shown.
		AnimationClip introClip = hudIntro.gameObject.AddComponent<Animation>().AddClip("HUDIntro", 4);
		introClip.AddEvent(2, "SwitchModel");
		introClip.AddEvent(3.5f, "ActivateScene");

		ClickHandlerHUD clicks = Script<ClickHandlerHUD>(null);
		clicks.IntroPanel = introPanel.gameObject;
		clicks.hudFamPanel = famPanel.gameObject;
		clicks.hudTestPanel = testPanel.gameObject;

		HUDManager lesson = Script<HUDManager>(null);
		// The typewriters type their mText; the labels start empty, as the managers clear finished texts.
		lesson.buttonObjectArray = new GameObject[10];
		lesson.buttonAreaArray = new GameObject[10];
		lesson.popupTextures = new Texture2D[10];
		for (int i = 0; i < 10; i++) {
			// Each of the ten lesson slots has a tappable area sprite that fades from 1 to 0.3, a
			// hidden symbol sprite, and a popup texture named after the symbol.
			UISprite area = Sprite("buttonAreaArray" + i, famPanel, "area");
			area.gameObject.AddComponent<UIButton>();
			Fade(area, 1, 0.3f, 1);
			lesson.buttonAreaArray[i] = area.gameObject;
			lesson.buttonObjectArray[i] = Sprite("buttonObjectArray" + i, famPanel, symbols[i]).gameObject;
			lesson.buttonObjectArray[i].SetActive(false);
			lesson.popupTextures[i] = Tex(symbols[i]);
		}
		lesson.uitexture = Add<UITexture>("uitexture", famPanel);
		lesson.uilabel = Label("uilabel", famPanel, "");
		lesson.uistretch = lesson.uilabel.gameObject.AddComponent<UIStretch>();
		lesson.typewriterEffect = lesson.uilabel.gameObject.AddComponent<TypewriterEffect>();
		lesson.uilabelIntro = Label("uilabelIntro", famPanel, "");
		lesson.typewriterEffectIntro = lesson.uilabelIntro.gameObject.AddComponent<TypewriterEffect>();
		// Only this typewriter gets text up front, and since the setter marks it as writing, it
		// starts typing on its first Update; the others copy their empty label in Start and stay
		// idle.
		lesson.typewriterEffectIntro.mText = "Tap a symbol to learn what it shows.";
		lesson.arrow = Sprite("arrow", famPanel, "arrow").gameObject;
		lesson.arrow.SetActive(false);

		HUDTestManager quiz = Script<HUDTestManager>(null);
		UIPanel activePanel = Add<UIPanel>("activePanel", testPanel);
		quiz.activePanel = activePanel.gameObject;
		quiz.textLabel = Label("textLabel", activePanel, "");
		quiz.typewriterEffect = quiz.textLabel.gameObject.AddComponent<TypewriterEffect>();
		// While paused, the quiz typewriter's Update returns at once, so no text appears until
		// Toggle unpauses it.
		quiz.typewriterEffect.paused = true;
		UIPanel foreground = Add<UIPanel>("foregroundPanel", activePanel);
		foreground.gameObject.AddComponent<UIAnchor>();
		quiz.foregroundPanel = foreground.gameObject;
		// The foreground offset tween starts disabled and runs only when the quiz enables it.
		quiz.foregroundPanelOffset = foreground.gameObject.AddComponent<TweenOffset>();
		quiz.foregroundPanelOffset.enabled = false;
		quiz.dropAreaArray = new GameObject[10];
		quiz.dragDropItemArray = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			UISprite item = Sprite("dragDropItemArray" + i, foreground, "button_HUD_left_pressed");
			item.gameObject.AddComponent<UIAnchor>();
			item.gameObject.AddComponent<DragDropItemTest>();
			Label("Label", item, symbolTitles[i]).gameObject.AddComponent<UIAnchor>();
			quiz.dragDropItemArray[i] = item.gameObject;
			// Drop area i is invisible at alpha 0 and accepts only item i as its correct target,
			// and item i is labelled symbolTitles[i].
			UISprite area = Sprite("dropAreaArray" + i, activePanel, "area");
			area.alpha = 0;
			DragDropSurfaceTest surface = area.gameObject.AddComponent<DragDropSurfaceTest>();
			surface.correctTarget = item.gameObject;
			surface.placeSound = new AudioClip("placeSound");
			surface.errorSound = new AudioClip("errorSound");
			quiz.dropAreaArray[i] = area.gameObject;
		}
		UILabel missed = Label("missedLabel", activePanel, "MISSED");
		missed.alpha = 0;
		missed.gameObject.AddComponent<UIAnchor>();
		quiz.missedLabelOffset = missed.gameObject.AddComponent<TweenOffset>();
		quiz.missedLabelOffset.enabled = false;
		quiz.missedLabelOffset.to = new Vector2(0, 0.1f);
		quiz.missedLabelOffset.duration = 2;
		// The cast matches what Fade creates, because Fade always adds a TweenAlpha; the label's
		// offset and fade both last 2.
		quiz.missedLabelAlpha = (TweenAlpha)Fade(missed, 1, 0, 2);
		UIPanel endPanel = Add<UIPanel>("endPanel", testPanel);
		endPanel.gameObject.SetActive(false);
		quiz.endPanel = endPanel.gameObject;
		quiz.endLabel = Label("endLabel", endPanel, "");
		quiz.enemyPrefab = enemy;

		TestYourselfMissileManager missiles = Script<TestYourselfMissileManager>(null);
		// The quiz missiles are launched from a muzzle point at (0,-10,0) at speed 600.
		missiles.missile = missile.rigidbody;
		missiles.muzzlePoint = Obj("muzzlePoint", null).transform;
		missiles.muzzlePoint.position = new Vector3(0, -10, 0);
		missiles.speed = 600;
	}

	public static void Brief() {
		Transform ui = UIRoot();
		Script<ClickHandlerHOME>(null);
		PopupClick popup = Script<PopupClick>(ui);
		// The label object is named after the PopupClick field, and since the typewriter's mText
		// is empty, its Start copies this briefing and types it.
		UILabel brief = Label("typewriterEffect", popup, "Your mission: learn the HUD, then down every enemy jet.\nGood luck, pilot.");
		popup.typewriterEffect = brief.gameObject.AddComponent<TypewriterEffect>();
	}

	// The enemy jet: its target-lock marker, its model, its fractured pieces and two guns.
	static GameObject EnemyJet() {
		GameObject jet = new GameObject("enemyPrefab");
		// The jet carries the tag Enemy and holds two gun emitters, a model, and a FracturedObject
		// whose pieces sit at its four corners.
		jet.tag = "Enemy";
		jet.AddComponent<AudioSource>();
		Enemy enemy = jet.AddComponent<Enemy>();
		enemy.speed = 40;
		enemy.leftGun = Add<ParticleEmitter>("leftGun", jet.transform);
		enemy.rightGun = Add<ParticleEmitter>("rightGun", jet.transform);
		enemy.explosionSound = new AudioClip("explosionSound");
		enemy.gunSound = new AudioClip("gunSound");
		Obj("Plane Container", jet.transform);
		Add<Renderer>("Sukhoi_SU34", jet.transform);
		FracturedObject fractured = Add<FracturedObject>("FracturedObject", jet.transform);
		for (int i = 0; i < 4; i++) {
			// Piece i sits at x = (i mod 2)*4 - 2 and z = (i / 2)*4 - 2 using integer division:
			// piece 0 at (-2,0,-2), piece 1 at (2,0,-2), piece 2 at (-2,0,2) and piece 3 at
			// (2,0,2).
			Add<Rigidbody>("piece" + i, fractured).transform.localPosition = new Vector3(i % 2 * 4 - 2, 0, i / 2 * 4 - 2);
		}
		Engine.Prefab(jet);
		return jet;
	}

	static GameObject Pickup(string name, string tag) {
		GameObject pickup = new GameObject(name);
		pickup.tag = tag;
		BoxCollider box = pickup.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// The trigger box is 10 units on each side.
		box.size = new Vector3(10, 10, 10);
		Engine.Prefab(pickup);
		return pickup;
	}

	static Joystick Stick(string name, GameObject joysticks, Rect inset) {
		GameObject go = Obj(name, joysticks.transform);
		go.AddComponent<GUITexture>();
		ResizeGuiTexture resize = go.AddComponent<ResizeGuiTexture>();
		// The joystick layout is sized for 960 by 640, while Host sets the screen to 1024 by 768.
		resize.originalScreenWidth = 960;
		resize.originalScreenHeight = 640;
		resize.originalGuiTexturePixelInset = inset;
		return go.AddComponent<Joystick>();
	}

	static Transform UIRoot() {
		GameObject root = new GameObject("UI Root");
		root.transform.position = new Vector3(0, -10000, 0);
		return root.transform;
	}

	static GameObject Obj(string name, Component parent) {
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root, and a child is moved to its parent's
		// position by setting its local position to zero.
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	static T Add<T>(string name, Component parent) where T : Component, new() {
		return Obj(name, parent).AddComponent<T>();
	}

	static T Script<T>(Component parent) where T : Component, new() {
		// The object is named after the class, so a GameController script sits on an object called
		// GameController.
		return Add<T>(typeof(T).Name, parent);
	}

	static UILabel Label(string name, Component parent, string text) {
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, Component parent, string spriteName) {
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A panel's button; the host's press reaches the script that the button would call.
	static void Button(string name, Component panel, string text) {
		// The text becomes the label's caption, while the name is what a press targets; the button
		// has no UIButton, only a collider resizer.
		Label(name, panel, text).gameObject.AddComponent<ResizeNguiCollider>();
	}

	// A fade that the scripts play; it waits disabled until then.
	static UITweener Fade(Component widget, float from, float to, float duration) {
		TweenAlpha fade = widget.gameObject.AddComponent<TweenAlpha>();
		fade.from = from;
		fade.to = to;
		fade.duration = duration;
		// The tween is disabled at once, so nothing fades until a script enables it.
		fade.enabled = false;
		return fade;
	}

	static Texture2D Tex(string name) {
		// Each texture is a 1 by 1 pixel texture that is identified only by its name, which is
		// what Screen prints.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}
}
