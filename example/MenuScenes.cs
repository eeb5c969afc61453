// The host's part for the menu scenes: "PreLoading", "Intro", "MainMenu" and The End, "Level_31" (Unity's scene files are not
// part of the scripts). Each builder makes only the objects, names, tags, prefabs and Resources (blank placeholders
// carrying the components the scripts read) that the scene's scripts look up, with the values set in the inspector.
using System;
using UnityEngine;

/// <summary>
/// Register maps each menu scene name to its builder and makes the menu Resources placeholders
/// once, up front; each builder runs when its scene loads.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		Host.RegisterScene("PreLoading", PreLoading);
		Host.RegisterScene("Intro", Intro);
		Host.RegisterScene("MainMenu", MainMenu);
		// Level_31 is outside LevelScene's 1..30 range, so this builder takes that name.
		Host.RegisterScene("Level_31", TheEnd);   // the level after Level_29 (ButtonPanelManager.LoadNextLevel)
		// Resources.Load returns null when nothing is at the path, so the placeholder is made only
		// then; LevelScene registers its own under the same path during a level build.
		if (Resources.Load("Audio/MainThemeAudioSource") == null) Res("Audio/MainThemeAudioSource", typeof(AudioSource));
		MenuResources();
	}

	// A live scene object (a child keeps its parent's place) or a prefab kept out of the scene.
	static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		// The GameObject constructor adds the given components at creation, in order.
		GameObject go = new GameObject(name, types);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Prefab(string name, GameObject parent, params Type[] types)
	{
		// Unlike Make, the object comes from Host.MakePrefab, and its components are added one by
		// one afterwards.
		GameObject go = Host.MakePrefab(name);
		foreach (Type t in types) go.AddComponent(t);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// An absent component gives null, so member access on the result then throws
	/// NullReferenceException.
	/// </summary>
	static T Get<T>(GameObject go) where T : Component { return (T)go.GetComponent(typeof(T)); }

	static void PreLoading()
	{
		Make("_PreLoadingManager", null, typeof(PreLoadingManager));
		Make("_QualityManager", null, typeof(QualityManager));
		Make("_Ad_Init", null, typeof(Ad_Init));
		// The spawner's prefab field gets a bare placeholder with no components.
		Get<Chartboost_Spawner>(Make("_Chartboost_Spawner", null, typeof(Chartboost_Spawner))).chartboost = Prefab("Chartboost", null);
	}

	static void Intro()
	{
		// Intro holds a camera, logo, text and the loading manager, each with a single component.
		Make("LoadingCamera", null, typeof(Camera));
		Make("LoadingLogo", null, typeof(LoadingSceneAppiPosition));
		Make("LoadingText", null, typeof(LoadingTextPosition));
		Make("_LoadingManager", null, typeof(LoadingManager));
	}

	// ---- MainMenu ----
	// A Resources placeholder: a prefab named as the asset, registered under its path.
	static GameObject Res(string path, params Type[] types)
	{
		// Named after the last path segment: "Gui/World_1_Unlocked" gives "World_1_Unlocked". With
		// no '/', LastIndexOf returns -1 and the whole path is used.
		GameObject go = Prefab(path.Substring(path.LastIndexOf('/') + 1), null, types);
		Host.RegisterResource(path, go);
		return go;
	}

	static void MenuResources()
	{
		// Five world buttons; World_1 has only an unlocked form.
		foreach (string w in new[] { "World_1_Unlocked", "World_2_Unlocked", "World_2_Locked", "World_3_Unlocked", "World_3_Locked" })
			Res("Gui/" + w, typeof(UIButton), typeof(MenuButtonInvokeWithScript));
		// level numbers and borders come greyed out; LevelManager lights those of unlocked levels
		Color grey = new Color(0.5f, 0.5f, 0.5f, 1);
		// For each of three worlds, a greyed level-number text and a greyed normal border.
		for (int n = 1; n <= 3; n++)
		{
			Get<SpriteText>(Res("Gui/LevelNumber_World_" + n, typeof(SpriteText))).color = grey;
			Get<UIButton>(Res("Gui/Border_World_" + n + "_Normal", typeof(UIButton))).color = grey;
		}
		Get<UIButton>(Res("Gui/Border_ExtraLevel", typeof(UIButton))).color = grey;
		// LockedLevelNumber becomes a child of the locked border placeholder through Prefab's
		// parent argument.
		Prefab("LockedLevelNumber", Res("Gui/Border_ExtraLevel_Locked", typeof(UIButton)), typeof(SpriteText));
		// Registered with no components at all.
		Res("Gui/LevelSelectStarObj");
	}

	// An EZGUI control that MenuButtonInvokeWithScript points at the MenuManager.
	static GameObject Button(string name, GameObject parent, ButtonType type = ButtonType.button, bool prefab = false)
	{
		// toggle gives UIStateToggleBtn, scrollList gives UIScrollList, and anything else gives
		// UIButton.
		Type control = type == ButtonType.toggle ? typeof(UIStateToggleBtn) : type == ButtonType.scrollList ? typeof(UIScrollList) : typeof(UIButton);
		// prefab true puts the control on a prefab, as for the play and back buttons under panel
		// prefabs; otherwise it is a live scene object.
		GameObject go = prefab ? Prefab(name, parent, control, typeof(MenuButtonInvokeWithScript)) : Make(name, parent, control, typeof(MenuButtonInvokeWithScript));
		// buttonType mirrors the control chosen above.
		Get<MenuButtonInvokeWithScript>(go).buttonType = type;
		return go;
	}

	static GameObject Panel(string name, GameObject parent = null) { return Make(name, parent, typeof(UIPanel)); }

	static void Text(string name, GameObject parent, Type script, string text = null)
	{
		GameObject go = Make(name, parent, typeof(SpriteText), script);
		// Text is set only when given, so the main texts and credits keep SpriteText's default.
		if (text != null) Get<SpriteText>(go).Text = text;
	}

	static void MainMenu()
	{
		GameObject gui = Make("GUICamera", null, typeof(Camera));
		gui.tag = "guiCam";
		Make("MainMenuCamera", null, typeof(UIPanel));
		Make("_UIManager_MainMenu", null, typeof(UIManager));
		Make("_GameManager_MainMenu", null, typeof(GameManager_MainMenu), typeof(MainThemeInstantiate_MainMenu));
		Make("_AdManager", null, typeof(AdManager));
		Make("LoadingScreen", null, typeof(DestroyLoadingScreen));

		AudioManagerMenu audio = Get<AudioManagerMenu>(Make("_AudioManager_Menu", null, typeof(AudioManagerMenu)));
		// Index 0 here is ButtonClickNormal and index 1 ButtonClickError, the reverse of their
		// order in LevelScene.soundNames.
		audio.soundFX = new[] { Prefab("ButtonClickNormal", null, typeof(AudioSource)), Prefab("ButtonClickError", null, typeof(AudioSource)) };
		// Two empty slots, matching the length of soundFX.
		audio.soundFXSource = new AudioSource[2];
		audio.menuMusic = Prefab("MenuMusic", null, typeof(AudioSource));
		Make("_AchievementManager_MainMenu", null, typeof(AchievementManagerMenu));

		GameObject character = Make("MenuCharacter", null, typeof(RunnerController_MainMenu));
		// The mesh child is tagged "characterMesh" under MenuCharacter.
		Make("characterMesh", character, typeof(Animation)).tag = "characterMesh";

		// The options, social, info and language groups each hang under their own point object,
		// with panels holding the buttons.
		GameObject options = Make("OptionsPanelPoint", null);
		Button("Options_Button", Panel("OptionsPanel", options));
		Button("MusicOnOff", Panel("MusicPanel", options), ButtonType.toggle);
		Button("SoundOnOff", Panel("SoundPanel", options), ButtonType.toggle);
		Button("ResetGame", Panel("ResetPanel", options));
		GameObject social = Make("SocialPanelPoint", null);
		Button("ShareButton", Panel("SharePanel", social));
		Button("FacebookButton", Panel("FacebookPanel", social));
		Button("TwitterButton", Panel("TwitterPanel", social));
		// This one panel holds two buttons.
		GameObject gcOf = Panel("GC_OF_Panel", social);
		Button("OpenFeintButton", gcOf);
		Button("GameCenterButton", gcOf);
		Button("InfoButton", Panel("InfoPanel", Make("InfoPanelPoint", null)));
		GameObject trEn = Button("TR_EN_Button", Panel("TR_EN_Panel", Make("TR_EN_Panel_Point", null)), ButtonType.toggle);
		// The toggle's two states are TR and EN; LanguageButton is added to the same object
		// afterwards.
		Get<UIStateToggleBtn>(trEn).states = new[] { "TR", "EN" };
		trEn.AddComponent(typeof(LanguageButton));
		Make("TotalStarCountText", Panel("Total_Star_CountPanel", Make("TotalStarCountPoint", null)), typeof(SpriteText));
		Make("LeftCornerPoint", null);

		// ResetGamePanel and ExitGamePanel each hold a main text and YES/NO buttons, and each
		// answer text is a child of its button.
		GameObject reset = Panel("ResetGamePanel");
		Panel("ResetGameBlackPanel");
		Text("ResetGameMainText", reset, typeof(ResetGameMainText));
		// Button returns its GameObject, which becomes the parent of the YES text.
		Text("ResetYesText", Button("ResetYesButton", reset), typeof(ResetGameYesNoText), "YES");
		Text("ResetNoText", Button("ResetNoButton", reset), typeof(ResetGameYesNoText), "NO");
		GameObject exit = Panel("ExitGamePanel");
		Text("ExitGameMainText", exit, typeof(ExitGameMainText));
		Text("ExitYesText", Button("ExitYesButton", exit), typeof(ResetGameYesNoText), "YES");
		Text("ExitNoText", Button("ExitNoButton", exit), typeof(ResetGameYesNoText), "NO");
		// The credits scroll list holds seven texts, each named after its script type.
		GameObject credits = Button("CreditsScrollList", Panel("CreditsPanel"), ButtonType.scrollList);
		foreach (Type t in new[] { typeof(CreditsText_0), typeof(CreditsText_1), typeof(CreditsText_2), typeof(CreditsText_3), typeof(CreditsText_4), typeof(CreditsText_5), typeof(CreditsText_6) })
			Text(t.Name, credits, t);
		Panel("MenuFadeOutPanel");
		// Three worlds with three panels each: nine panels.
		for (int w = 1; w <= 3; w++)
		{
			Panel("World_" + w + "_Panel");
			Panel("World_" + w + "_First5");
			Panel("World_" + w + "_Second5");
		}

		GameObject menu = Make("_MenuManager", null, typeof(MenuManager));
		menu.tag = "menuManager";
		MenuManager mm = Get<MenuManager>(menu);
		// Chained assignment starts all five values at 1.
		mm.currentStep = mm.optionsButtonState = mm.shareButtonState = mm.credtsButtonState = mm.resetButtonState = 1;
		mm.logoPanelObj = Prefab("LogoPanel", null, typeof(UIPanel));
		mm.playButtonPanelObj = Prefab("PlayButtonPanel", null, typeof(UIPanel));
		// The play button becomes a prefab child of the play-button panel prefab, and the back
		// button below is made the same way.
		Button("PlayButtonMenu", mm.playButtonPanelObj, ButtonType.button, true);
		mm.backButtonPanelObj = Prefab("BackButtonPanel", null, typeof(UIPanel));
		Button("BackButton", mm.backButtonPanelObj, ButtonType.button, true);

		// Level select: the level button prefab (its UIButton invokes its own LevelManager.StartLoadingLevel).
		GameObject level = Prefab("LevelObj", null, typeof(UIButton), typeof(LevelManager), typeof(BoxCollider));
		// The button's target is the LevelManager on the same prefab, so each level copy invokes
		// its own.
		Get<UIButton>(level).scriptWithMethodToInvoke = Get<LevelManager>(level);
		// Five bare child prefabs under LevelObj.
		foreach (string p in new[] { "LevelNumber", "star_1_Point", "star_2_Point", "star_3_Point", "Border" })
			Prefab(p, level);
		Get<InstantiateLevelObj>(Make("_InstantiateLevelObj", null, typeof(InstantiateLevelObj))).levelObj = level;
	}

	// ---- TheEnd: the runner runs between two turn-round triggers, jumps, double-jumps and dances at an Idle trigger ----
	static void TheEnd()
	{
		// currentLevelIndex 31 matches the scene name "Level_31".
		Get<TheEndManager>(Make("_TheEndManager", null, typeof(TheEndManager), typeof(MainThemeInstantiate_TheEnd))).currentLevelIndex = 31;
		GameObject cam = Make("TheEndCamera", null, typeof(Camera), typeof(CameraHoverTheEnd));
		cam.tag = "MainCamera";
		// The camera sits 15 units back and 3 up from the origin.
		cam.transform.position = new Vector3(0, 3, -15);
		Make("TheEndText", null, typeof(SpriteText), typeof(TheEndText));

		BoxCollider ground = Get<BoxCollider>(Make("Ground", null, typeof(BoxCollider)));
		// Centre x 10 and width 200 make the ground span x -90 to 110; centre y -0.5 and height 1
		// put its top at y 0.
		ground.center = new Vector3(10, -0.5f, 0);
		ground.size = new Vector3(200, 1, 10);

		GameObject runner = Make("Runner", null, typeof(CharacterController), typeof(RunnerController_TheEnd));
		runner.tag = "Player";
		runner.transform.position = new Vector3(0, 2, 0);
		CharacterController cc = Get<CharacterController>(runner);
		// Height 2 centred at y 1 puts the capsule's bottom at the transform, so the runner starts
		// 2 units above the ground's top.
		cc.height = 2;
		cc.center = new Vector3(0, 1, 0);
		Make("characterMesh", runner, typeof(Animation)).tag = "characterMesh";

		// Reverse triggers at x -20 and 40 bound the run; Jump (jumpSpeed 20), DoubleJump and Idle
		// lie between them at 10, 12 and 25. The left reverser gets direction -1 and every other
		// trigger 1.
		Trigger("Reverse_Left", -20, Movement.Reverse, -1);
		Trigger("Jump", 10, Movement.Jump, 1, 20);
		Trigger("DoubleJump", 12, Movement.DoubleJump, 1);
		Trigger("Idle", 25, Movement.Idle, 1);
		Trigger("Reverse_Right", 40, Movement.Reverse, 1);
	}

	static void Trigger(string name, float x, Movement movement, int direction, float jumpSpeed = 0)
	{
		// Each trigger is a BoxCollider plus AutomaticMovement, placed at y 0.
		GameObject go = Make(name, null, typeof(BoxCollider), typeof(AutomaticMovement));
		go.transform.position = new Vector3(x, 0, 0);
		BoxCollider box = Get<BoxCollider>(go);
		box.isTrigger = true;
		// Centre y 5 with height 10 covers y 0 to 10, only 0.5 thick along x.
		box.center = new Vector3(0, 5, 0);
		box.size = new Vector3(0.5f, 10, 10);
		AutomaticMovement am = Get<AutomaticMovement>(go);
		am.movement = movement;
		am.currentDirection = direction;
		// jumpSpeed stays at its default 0 for every trigger but Jump.
		am.jumpSpeed = jumpSpeed;
	}
}
