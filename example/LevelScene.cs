// The host's part for the in-level scenes "Level_1".."Level_30" (Unity's saved scenes are not in the repo):
// the objects, names, tags, prefabs and Resources that the level's scripts look up, with the Level_1 course
// (ground, blue stones, a medallion, a checkpoint, a death trap after it, the "EndOfLevel" finish).
// Every level number gets the same course; only GameManager.currentLevelIndex differs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register ties each level name to Build, and Build calls the section builders in a fixed order;
/// the small helpers below (Make, Add, Prefab, PrefabChild, OneShot, Box, Clip) are also used by
/// FinishScene and WorldObjects.
/// </summary>
public static class LevelScene
{
	// the course, along +x from the spawn point at x 0 (the runner runs at 14 units/s; the ground's top is y 0)
	public static readonly float[] blueStoneX = { 14, 16, 18, 56, 86 };
	/// <summary>
	/// At 14 units/s from x 0, the runner meets the medallion after 2 s, the checkpoint after 3 s,
	/// the trap after 5 s and the finish after 8 s. The checkpoint sits before the trap, so a death
	/// there restarts at x 42, and the stone at 56 lies between the two.
	/// </summary>
	public const float medallionX = 28, checkPointX = 42, trapX = 70, endX = 112;

	// AudioManager's sounds, numbered as the scripts use them (1 click, 8 footstep, 9 blue stone, 12 jump ...)
	public static readonly string[] soundNames = {
		"ButtonClickError", "ButtonClickNormal", "GameOverSound", "Sound_3", "NewRecordSound", "StarSound",
		"LevelEndSound", "ScoreCounterSound", "FootStepSound", "BlueStoneSound", "MedallionSound", "DeathSound",
		"JumpSound", "LeanSound", "DeathAirSound", "DeathWaterSound", "MushroomSound", "BreakSound", "PortalSound",
		"MissionFailSound", "DeathMagmaSound", "DeathFireSound", "RopeSlideSound" };

	// the method each in-level EZGUI button invokes on its scriptWithMethodToInvoke (set by ButtonInvokeWithScript)
	public static readonly Dictionary<string, string> buttonMethods = new Dictionary<string, string> {
		{ "PlayButtonGlobal", "LevelStart" }, { "PauseButton", "PauseGame" }, { "StopButton", "TapCheck" },
		{ "JumpButton", "YPositive" }, { "LeanButton", "YNegative" }, { "PlayButton", "PlayGame" },
		{ "HomeButton", "LoadMainMenu" }, { "homeButton", "LoadMainMenu" }, { "RestartButton", "RestartLevel" },
		{ "RetryLevelButton", "RestartLevel" }, { "NextLevelButton", "LoadNextLevel" } };

	public static void Register()
	{
		// Thirty scenes, "Level_1" to "Level_30", each with its own closure.
		for (int n = 1; n <= 30; n++)
		{
			// A fresh local for each pass: the lambda captures a variable, and a C# for loop keeps
			// one n for all passes, so capturing n would make every scene build with its end value
			// 31.
			int level = n;
			Host.RegisterScene("Level_" + n, () => Build(level));
		}
	}

	public static void Build(int level)
	{
		// Managers runs first: it sets currentLevelIndex, the one per-level value, and makes the
		// runner prefab that GameManager holds.
		Managers(level);
		Gui();
		Course();
		// FinishScene.Build looks up "MissionPanelAligner" with GameObject.Find, and Gui makes
		// that object, so this has to run after Gui; run earlier, Find returns null and reading
		// .transform throws.
		FinishScene.Build();
		WorldObjects.CameraRig();
	}

	// EZGUI's part of a tap: a toggle button steps its state, then the button invokes its method.
	public static void Tap(string buttonName)
	{
		// GameObject.Find matches an active object by name; an unknown name gives null and the
		// GetComponent call throws.
		GameObject button = GameObject.Find(buttonName);
		UIStateToggleBtn toggle = (UIStateToggleBtn)button.GetComponent(typeof(UIStateToggleBtn));
		MonoBehaviour script;
		// GetComponent returns null when the component is absent, so a plain UIButton takes the
		// else branch; PauseButton is the one toggle that Gui makes.
		if (toggle != null)
		{
			toggle.ToggleState();
			script = toggle.scriptWithMethodToInvoke;
		}
		else
			script = ((UIButton)button.GetComponent(typeof(UIButton))).scriptWithMethodToInvoke;
		// The method name comes from buttonMethods, so a button not in that table throws
		// KeyNotFoundException. Keys are case-sensitive, hence the separate "HomeButton" and
		// "homeButton" entries. SendMessage calls the method on every MonoBehaviour of the
		// script's GameObject, not only on that script.
		script.gameObject.SendMessage(buttonMethods[buttonName]);
	}

	// ---- helpers ----

	public static GameObject Make(string name, string tag, Vector3 position, Transform parent = null)
	{
		// Names and tags are what the scripts look up, so any new object must keep the exact
		// strings.
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		// The parent is set after the position, and assigning transform.parent keeps the world
		// position, so position is in world space, not relative to the parent.
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// A typed wrapper over the non-generic AddComponent; the cast holds because the component was
	/// made from typeof(T).
	/// </summary>
	public static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	public static GameObject Prefab(string name, params System.Type[] components)
	{
		// Components go on in the given order; with none listed the prefab is bare (GhostEffect,
		// StarEmpty, WhiteGlow).
		GameObject go = Host.MakePrefab(name);
		foreach (System.Type t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject PrefabChild(GameObject parent, string name, params System.Type[] components)
	{
		GameObject child = Prefab(name, components);
		// Parented under the prefab, so it is reached as a child of that prefab rather than
		// standing alone.
		child.transform.parent = parent.transform;
		return child;
	}

	// A one-shot effect: a particle system that plays once when made, then ParticleDestroyer removes it.
	public static GameObject OneShot(string name)
	{
		// The ParticleSystem's loop is switched off after creation, so the system runs a single
		// cycle.
		GameObject go = Prefab(name, typeof(ParticleSystem), typeof(ParticleDestroyer));
		((ParticleSystem)go.GetComponent(typeof(ParticleSystem))).loop = false;
		return go;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		// Used for the ground, fall zone, stones, medallion, checkpoint and finish. Trigger boxes
		// report overlaps without blocking; the ground is the one solid box and stops the
		// CharacterController.
		BoxCollider box = Add<BoxCollider>(go);
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static AudioClip Clip(string name)
	{
		// An empty clip with only its name set; it holds no sample data.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	// ---- the managers: game, sound, music, player ----

	public static void Managers(int level)
	{
		// y 1 puts the spawn one unit above the ground's top at y 0; it is found by the
		// "spawnPoint" tag.
		Make("SpawnPoint", "spawnPoint", new Vector3(0, 1, 0));

		GameManager gameManager = Add<GameManager>(Make("_GameManager", "gameManager", Vector3.zero));
		gameManager.currentLevelIndex = level;
		gameManager.character = Runner();
		gameManager.achievementManager = Prefab("AchievementManager", typeof(AchievementManager));
		// Chained assignment sets each of these three flags to true, and the next line does the
		// same for three more, so all six movement abilities are enabled.
		gameManager.allowToStop = gameManager.allowToDoubleJump = gameManager.allowToLeanDown = true;
		gameManager.allowToHover = gameManager.allowToSlidingOnTheWall = gameManager.allowToSuperLeanDown = true;

		AudioManager audioManager = Add<AudioManager>(Make("_AudioManager", "Untagged", Vector3.zero));
		// Both arrays take soundNames.Length (23) slots, and slot i pairs with soundNames[i], so
		// moving a name in soundNames changes which sound a script's number plays.
		audioManager.soundFX = new GameObject[soundNames.Length];
		audioManager.soundFXSource = new AudioSource[soundNames.Length];
		for (int i = 0; i < soundNames.Length; i++)
		{
			audioManager.soundFX[i] = Prefab(soundNames[i], typeof(AudioSource));
			// .audio is the AudioSource that Prefab added on the line above.
			audioManager.soundFX[i].audio.clip = Clip(soundNames[i]);
			audioManager.soundFXSource[i] = audioManager.soundFX[i].audio;   // with sound on, Awake puts the copies' in
		}

		GameObject mainTheme = Prefab("MainThemeAudioSource", typeof(AudioSource), typeof(MainThemeAudioSource));
		// Registered under its Resources path during the level build, not in Register.
		Host.RegisterResource("Audio/MainThemeAudioSource", mainTheme);
		for (int w = 1; w <= 3; w++)
		{
			// Three worlds, six clips. "theme_world_" and "ambiance_World_" differ in case, and
			// Resources paths are matched as strings, so each spelling stays as it stands.
			Host.RegisterResource("Audio/AudioSource/theme_world_" + w, Clip("theme_world_" + w));
			Host.RegisterResource("Audio/AudioSource/ambiance_World_" + w, Clip("ambiance_World_" + w));
		}
		Add<MainThemeInstantiate>(Make("_MainThemeInstantiate", "Untagged", Vector3.zero));
		GameObject ambiance = Make("AmbianceSoundFX", "Untagged", Vector3.zero);
		// The AudioSource goes on first, so it is already present when AmbianceSoundFX is added.
		Add<AudioSource>(ambiance);
		Add<AmbianceSoundFX>(ambiance);

		BlueStoneParticlePool pool = Add<BlueStoneParticlePool>(Make("BlueStoneParticlePool", "Untagged", Vector3.zero));
		pool.blueStoneParticleFX = Prefab("BlueStoneParticle", typeof(ParticleSystem));
		((ParticleSystem)pool.blueStoneParticleFX.GetComponent(typeof(ParticleSystem))).playOnAwake = false;   // played when a stone is taken
		Add<AdManager>(Make("_AdManager", "Untagged", Vector3.zero));
	}

	// The player prefab GameManager instantiates at the spawn point.
	public static GameObject Runner()
	{
		// The CharacterController is on the prefab before RunnerController is added to it.
		GameObject runner = Prefab("Character", typeof(CharacterController));
		// Program finds the runner through this "Player" tag with FindWithTag.
		runner.tag = "Player";
		RunnerController controller = Add<RunnerController>(runner);
		// A mask of 1 is bit 0 (1 << 0), which is layer 0; Make leaves new objects on layer 0, so
		// the ground box falls inside both masks.
		controller.maskForColliderDetection = 1;   // the Default layer, where the ground is
		controller.maskForStillLeaning = 1;
		Add<CharacterReSpawn>(runner);
		CharacterFX fx = Add<CharacterFX>(runner);
		fx.dustParticleObj = Prefab("DustParticle", typeof(ParticleSystem));
		fx.trailParticleObj = Prefab("TrailParticle", typeof(ParticleSystem));
		CharacterDeath death = Add<CharacterDeath>(runner);
		// ghostEffect is a bare prefab, while particleEffect is a one-shot system.
		death.ghostEffect = Prefab("GhostEffect");
		death.particleEffect = OneShot("DeathParticle");
		GameObject mesh = PrefabChild(runner, "CharacterMesh", typeof(Animation), typeof(CharacterSoundFX));
		// The "characterMesh" tag tells the mesh child apart from its "Player"-tagged parent.
		mesh.tag = "characterMesh";
		return runner;
	}

	// ---- the in-level GUI (EZGUI panels and buttons, the GUI camera, score and star points) ----

	public static void Gui()
	{
		Camera guiCam = Add<Camera>(Make("GUICamera", "guiCam", new Vector3(0, 0, -1000)));
		guiCam.orthographic = true;
		// orthographicSize is half the view height, so 360 gives 720 GUI units from top to bottom;
		// the camera at z -1000 sits in front of the panels at z 0 and -5.
		guiCam.orthographicSize = 360;
		Add<GuiCamOrthoScaleFactor>(guiCam.gameObject);
		Add<UIManager>(Make("_UIManager_InGame", "Untagged", Vector3.zero));

		// made (so woken and observing) before ButtonPanelManager: at EndOfLevel its coroutine marks the stars
		// one frame on, just before ButtonPanelManager's reads them
		ScoreManager score = Add<ScoreManager>(Make("_ScoreManager", "scoreManager", Vector3.zero));
		// Star thresholds: 1 for reaching the finish and 1 for the medallion. The stone star takes
		// blueStoneX.Length, 5 now, so adding a stone to the course raises that threshold with no
		// other change.
		score.star_1 = StarAchieve.reachFinish;
		score.star_1_Threshold = 1;
		score.star_2 = StarAchieve.collectSoulStone;
		score.star_2_Threshold = blueStoneX.Length;
		score.star_3 = StarAchieve.collectAllMedallion;
		score.star_3_Threshold = 1;
		score.starMissionText = Add<SpriteText>(Prefab("StarMissionText"));
		GameObject scoreText = Prefab("ScoreTextPanel", typeof(UIPanel));
		// The ScoreText child is kept only under its panel; no field points at it.
		PrefabChild(scoreText, "ScoreText", typeof(SpriteText));
		score.scoreTextPanel = (UIPanel)scoreText.GetComponent(typeof(UIPanel));

		ButtonPanelManager buttons = Add<ButtonPanelManager>(Make("_ButtonPanelManager", "buttonPanelManager", Vector3.zero));
		GameObject starPanel = Prefab("StarObjectPanel", typeof(UIPanel));
		// Star and StarGlow hang under the star panel prefab, while starEmpty and whiteGlow below
		// are bare prefabs.
		PrefabChild(starPanel, "Star", typeof(UIButton));
		PrefabChild(starPanel, "StarGlow", typeof(UIButton));
		buttons.starObjectPanel = starPanel;
		buttons.starEmpty = Prefab("StarEmpty");
		buttons.whiteGlow = Prefab("WhiteGlow");
		buttons.starObjectFX = OneShot("StarObjectFX");
		buttons.newRecordPanel = Prefab("NewRecordPanel", typeof(UIPanel));
		PrefabChild(buttons.newRecordPanel, "NewRecordText", typeof(SpriteText), typeof(NewScoreTextChange));
		buttons.playButtonSunShine = Prefab("PlayButtonSunShine", typeof(SunShineTurn));
		buttons.levelNameText = Prefab("LevelNameText", typeof(UIPanel));
		PrefabChild(buttons.levelNameText, "LevelName", typeof(SpriteText), typeof(LevelNameText));

		Transform scorePanel = Panel("MainScorePanel", null).transform;
		// Star points at x -50, 50 and 150 (-150 + 100k for k = 1..3), y 100, z -5, under
		// MainScorePanel.
		for (int k = 1; k <= 3; k++) Make("Star_" + k + "_Point", "Untagged", new Vector3(-150 + 100 * k, 100, -5), scorePanel);
		// ScoreTextPoint is made unparented; ParentToGUIPoint gets the panel's name as a string
		// instead.
		Add<ParentToGUIPoint>(Make("ScoreTextPoint", "Untagged", Vector3.zero)).transformName = "MainScorePanel";
		Make("NewRecordPanelPoint", "Untagged", new Vector3(0, -150, -5), scorePanel);

		Transform lifeIcons = Make("PAUSE_LIFE_ICONS", "Untagged", Vector3.zero).transform;
		// PAUSE_LIFE_ICONS names GlobalPanel_LifeIcon as its target by string; that panel is made
		// further down this method.
		Add<GlobalParentToPanel>(lifeIcons.gameObject).targetPanelName = "GlobalPanel_LifeIcon";
		// Button returns the toggle only when toggle is true, which lets states be set here;
		// "pause" and "play" are its two states.
		Button("PauseButton", lifeIcons, true).states = new string[] { "pause", "play" };
		GameObject counter = Make("SpiritCounter", "Untagged", Vector3.zero, lifeIcons);
		Add<SpriteText>(counter);
		Add<SpiritCounterText>(counter);
		for (int k = 1; k <= 3; k++)
			Add<LifeIconPanelDisappear>(Panel("LifeIcon_" + k, lifeIcons)).disappearThreshold = k;
		// An empty anchor that FinishScene.Build finds by this name to place Mission_3_Point.
		Make("MissionPanelAligner", "Untagged", Vector3.zero);
		Transform stop = Make("StopButtonPivot", "Untagged", Vector3.zero).transform;
		Button("StopButton", stop, false);
		Transform direction = Make("DirectionButtonsPivot", "Untagged", Vector3.zero).transform;
		foreach (Transform pivot in new Transform[] { stop, direction })
			Add<GlobalParentToPanel>(pivot.gameObject).targetPanelName = "GlobalPanel_Buttons";
		Button("JumpButton", direction, false);
		Button("LeanButton", direction, false);
		// The start button has no parent; Program taps it first, and its entry in buttonMethods is
		// LevelStart.
		Button("PlayButtonGlobal", null, false);

		foreach (string name in new string[] { "GameOverTextPanel", "SemiTransparentBlockPanel", "FadeOutPanel", "GlobalPanel_Buttons", "GlobalPanel_LifeIcon" })
			Panel(name, null);
		// Find succeeds because the loop above has just made this panel; GameObject.Find sees only
		// active objects.
		Add<ButtonAlignment>(GameObject.Find("GlobalPanel_LifeIcon"));
		GameOverTextChange gameOver = Add<GameOverTextChange>(GameObject.Find("GameOverTextPanel"));
		// Both texts become children of GameOverTextPanel.
		gameOver.textPrimary = Add<SpriteText>(Make("GameOverText", "Untagged", Vector3.zero, gameOver.transform));
		gameOver.textSecondary = Add<SpriteText>(Make("RetryQuestionText", "Untagged", Vector3.zero, gameOver.transform));
		// The game-over text aligns to the top screen border and the home/restart panel to the
		// bottom.
		Add<FitToScreenBorder>(gameOver.gameObject).alignPoint = AlignPoint.up;
		Transform homeRestart = Panel("HomeRestartPanel", null).transform;
		Add<FitToScreenBorder>(homeRestart.gameObject).alignPoint = AlignPoint.down;
		Button("HomeButton", homeRestart, false);
		Button("RestartButton", homeRestart, false);
		// Each remaining button gets its own panel, made inline.
		Button("NextLevelButton", Panel("NextLevelPanel", null).transform, false);
		Button("RetryLevelButton", Panel("RetryLevelPanel", null).transform, false);
		Button("homeButton", Panel("HomeButtonPanel", null).transform, false);
		Button("PlayButton", Panel("PlayPanel", null).transform, false);
	}

	public static GameObject Panel(string name, Transform parent)
	{
		GameObject panel = Make(name, "Untagged", Vector3.zero, parent);
		Add<UIPanel>(panel);
		return panel;
	}

	// A button wired by ButtonInvokeWithScript: a UIButton, or a UIStateToggleBtn when toggle.
	public static UIStateToggleBtn Button(string name, Transform parent, bool toggle)
	{
		// Every button gets ButtonInvokeWithScript, with buttonType matching its control: toggle
		// or button.
		GameObject go = Make(name, "Untagged", Vector3.zero, parent);
		UIStateToggleBtn state = null;
		if (toggle) state = Add<UIStateToggleBtn>(go);
		else Add<UIButton>(go);
		Add<ButtonInvokeWithScript>(go).buttonType = toggle ? ButtonType.toggle : ButtonType.button;
		// Null for a plain button; only the pause toggle's caller uses the result.
		return state;
	}

	// ---- the course ----

	public static void Course()
	{
		// Centred at x 100 with width 400, the ground spans x -100 to 300; centre y -1 and height
		// 2 put its top at y 0.
		GameObject ground = Make("Ground", "Untagged", new Vector3(100, -1, 0));
		Box(ground, new Vector3(400, 2, 10), false);
		GameObject fallZone = Make("FallZone", "Untagged", new Vector3(100, -20, 0));
		// The fall zone spans y -25 to -15, a trigger under the whole length of the ground, with
		// death type Air.
		Box(fallZone, new Vector3(400, 10, 10), true);
		Add<FallTrigger>(fallZone).deathTypeSelect = DeathType.Air;

		// One BlueStoneFX prefab is shared by all five stones.
		GameObject stoneFX = Prefab("BlueStoneFX", typeof(ParticleSystem));
		for (int i = 0; i < blueStoneX.Length; i++)
		{
			// Named BlueStone_1 to BlueStone_5 (i + 1), tagged "soulShard", at y 1.
			GameObject stone = Make("BlueStone_" + (i + 1), "soulShard", new Vector3(blueStoneX[i], 1, 0));
			Box(stone, Vector3.one, true);
			DestroyBlueStone destroy = Add<DestroyBlueStone>(stone);
			destroy.particleFX = stoneFX;
			// The mesh child sits at the stone's position and carries the Renderer apart from the
			// trigger.
			destroy.blueStone = Make("BlueStoneMesh", "Untagged", stone.transform.position, stone.transform);
			Add<Renderer>(destroy.blueStone);
		}

		GameObject medallion = Make("Medallion", "soulStoneMedallion", new Vector3(medallionX, 1, 0));
		Box(medallion, Vector3.one, true);
		DestroyMedallion collect = Add<DestroyMedallion>(medallion);
		// Unlike the stones, the medallion gets its own one-shot effect.
		collect.particleFX = OneShot("MedallionFX");
		collect.medallion = Make("MedallionMesh", "Untagged", medallion.transform.position, medallion.transform);
		Add<Renderer>(collect.medallion);

		// The checkpoint is a trigger 1 unit wide, spanning y -4 to 6, across the lane at x 42.
		Box(Make("CheckPoint", "checkPoint", new Vector3(checkPointX, 1, 0)), new Vector3(1, 10, 10), true);

		GameObject trap = Make("DeathTrap", "Untagged", new Vector3(trapX, 1, 0));
		// A capsule of radius 1 around x 70, so the trigger covers x 69 to 71.
		CapsuleCollider spikes = Add<CapsuleCollider>(trap);
		spikes.radius = 1;
		spikes.isTrigger = true;
		DeathStatic deathStatic = Add<DeathStatic>(trap);
		// DeathStatic gets xForce 10 and yForce 15.
		deathStatic.xForce = 10;
		deathStatic.yForce = 15;

		// The finish trigger at x 112 spans y -5 to 15, tall enough to meet a jumping runner.
		Box(Make("EndOfLevel", "endOfLevel", new Vector3(endX, 5, 0)), new Vector3(2, 20, 10), true);
		GameObject confetti = Make("ConfettiFX", "Untagged", new Vector3(endX, 5, 0));
		// Points at x 110 and 114 (112 + 4k - 6 for k = 1, 2), y 7, under ConfettiFX.
		for (int k = 1; k <= 2; k++) Make("ConfettiPoint_" + k, "Untagged", new Vector3(endX + 4 * k - 6, 7, 0), confetti.transform);
		ConfettiRePosiiton reposition = Add<ConfettiRePosiiton>(confetti);
		reposition.confettiParticle = Prefab("Confetti", typeof(ParticleSystem));
		((ParticleSystem)reposition.confettiParticle.GetComponent(typeof(ParticleSystem))).playOnAwake = false;   // played at the finish
		// Two slots, one per confetti point, left empty here.
		reposition.confettiParticleSystem = new ParticleSystem[2];
	}
}
