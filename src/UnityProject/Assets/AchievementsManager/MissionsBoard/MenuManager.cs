/*
 * Builds and drives the main menu. Awake looks up scene panels, anchor points and managers by
 * object name. It uses the GUI camera to pin the anchors to screen edges and corners, then spawns
 * the logo, play, back and three world buttons, choosing locked or unlocked world prefabs from
 * PlayerPrefs and wiring a click sound to each. The public handlers play panel transitions and use
 * integer state fields as toggles or guards, so each one acts only in its expected state. Update
 * scrolls the credits list while canScroll is true. Every handler depends on references that Awake
 * fills in.
 */
using System;

[System.Serializable]
public partial class MenuManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Prefab instantiated unparented in Awake at the top-centre screen point; its UIPanel becomes
	/// logoPanel.
	/// </summary>
	public UnityEngine.GameObject logoPanelObj;
	
	/// <summary>
	/// Prefab instantiated at screen centre, slightly lower; it must contain a child named
	/// "PlayButtonMenu" or Awake throws.
	/// </summary>
	public UnityEngine.GameObject playButtonPanelObj;
	
	/// <summary>
	/// Prefab instantiated at the top-left inset point and parented to leftCornerPoint; it must
	/// contain a child named "BackButton".
	/// </summary>
	public UnityEngine.GameObject backButtonPanelObj;
	
	/// <summary>
	/// CallLevels acts only when this is 2 and then raises it to 3, so later world taps do nothing
	/// until something sets it back to 2.
	/// </summary>
	public int currentStep;
	/// <summary>
	/// Set by CallLevels to the worldLevel argument, 1 to 3 from the World_N_Levels handlers.
	/// </summary>
	private int currentWorldLevel;
	
	/// <summary>
	/// 1 means the options icons are hidden and 2 means they are shown. CallOptionsPanel flips
	/// between them, and SoundFXOnOff and MusicOnOff act only at 2. With any other value, such as
	/// the int default 0, none of these handlers act.
	/// </summary>
	public int optionsButtonState;
	
	/// <summary>
	/// Same 1/2 toggle as optionsButtonState, used by CallSocialPanels.
	/// </summary>
	public int shareButtonState;
	
	public int credtsButtonState;
	
	public int exitGamePanelState;
	
	/// <summary>
	/// CallResetGamePanel opens only at 1 and raises this to 2. CloseResetGamePanel lowers it
	/// without a check, so each close must pair with one open.
	/// </summary>
	public int resetButtonState;
	
	/// <summary>
	/// Set to 1 in Start. At 1, ChangeLanguage posts a language notification; at any other value it
	/// only toggles the button back.
	/// </summary>
	private int languageButtonState;
	/// <summary>
	/// Read once in Awake from PlayerPrefs "TotalStarCount", defaulting to 0 when the key is
	/// absent, and shown in totalStarCountText.
	/// </summary>
	private int totalStarCount;
	
	// This bool value is used for controlling the Credits label on Credits Panel.
	// It jsut makes easy to control scrolling.
	private bool canScroll;
	
	// Character on the Main Menu
	private UnityEngine.Transform characterMesh;
	/// <summary>
	/// Scene anchors found by name in Awake and moved to screen-derived world points before any
	/// panel is placed on them.
	/// </summary>
	private UnityEngine.Transform leftCornerPoint;
	private UnityEngine.Transform trEnPanelPoint;
	private UnityEngine.Transform optionsPanelPoint;
	private UnityEngine.Transform socialPanelPoint;
	private UnityEngine.Transform infoPanelPoint;
	private UnityEngine.Transform totalStarCountPoint;
	
	// Buttons
	private UnityEngine.GameObject playButtonObj;
	/// <summary>
	/// Button prefabs loaded from Resources; worlds 2 and 3 use the locked or unlocked variant.
	/// </summary>
	private UnityEngine.GameObject world_1_ButtonObj;
	private UnityEngine.GameObject world_2_ButtonObj;
	private UnityEngine.GameObject world_3_ButtonObj;
	private UnityEngine.GameObject gameCenterButton;
	private UnityEngine.GameObject openFeintButton;
	
	// GUI CAm for converting//
	private UnityEngine.Camera guiCam;
	
	private UnityEngine.Collider playButtonCollider;
	
	// Panel Sprites
	private UIPanel logoPanel;
	private UIPanel playButtonPanel;
	private UIPanel mainMenuCameraPenel;
	private UIPanel backButtonPanel;
	private UIPanel optionsPanel;
	private UIPanel resetGamePanel;
	private UIPanel resetGameBlackPanel;
	private UIPanel creditsPanel;
	private UIPanel infoPanel;
	private UIPanel trEnPanel;
	
	private UIPanel musicPanel;
	private UIPanel soundPanel;
	private UIPanel resetPanel;
	
	private UIPanel exitGamePanel;
	
	private UIPanel sharePanel;
	private UIPanel facebookPanel;
	private UIPanel twitterPanel;
	private UIPanel gc_of_Panel;
	
	private UIPanel fadeOutPanel;
	private UIPanel totalStarCountPanel;
	
	/// <summary>
	/// Each world panel gives the spawn position and parent of its world button, and CallLevels
	/// dismisses all three together.
	/// </summary>
	private UIPanel world_1_Panel;
    private UIPanel world_2_Panel;
	private UIPanel world_3_Panel;
	
	/// <summary>
	/// Each world's two level-button panels are brought in as a pair by CallLevels.
	/// </summary>
	private UIPanel world_1_First5_Panel;
	private UIPanel world_1_Second5_Panel;
	
	private UIPanel world_2_First5_Panel;
	private UIPanel world_2_Second5_Panel;
	
	private UIPanel world_3_First5_Panel;
	private UIPanel world_3_Second5_Panel;
	
	/// <summary>
	/// Moved every frame in Update; its ScrollPosition runs from -0.05 to just over 1.05 before
	/// wrapping.
	/// </summary>
	private UIScrollList creditsScrollList;
	
	private SpriteText totalStarCountText;
	
	//Managers
	private UIManager uiManager;
	private AudioManagerMenu audioManagerMenu;
	private AchievementManagerMenu achievementManager;

	// Awake() - Awake is called when the script instance is being loaded.
	public virtual void Awake ()
	{
		// Registers this object for the "CloseApp" notification, the same name as the CloseApp
		// method below.
		NotificationCenter.DefaultCenter().AddObserver(this, "CloseApp");
		
		// A scene object tagged "guiCam" must exist, since every screen-to-world conversion below
		// uses this camera.
		guiCam = UnityEngine.GameObject.FindGameObjectWithTag("guiCam").camera;
		
		// Each Find matches the exact object name; a renamed or missing object makes Find return
		// null, and the following GetComponent call throws.
		mainMenuCameraPenel= (UIPanel) UnityEngine.GameObject.Find("MainMenuCamera").GetComponent(typeof(UIPanel));		
		optionsPanel = (UIPanel) UnityEngine.GameObject.Find("OptionsPanel").GetComponent(typeof(UIPanel));
		resetGamePanel = (UIPanel) UnityEngine.GameObject.Find("ResetGamePanel").GetComponent(typeof(UIPanel));
		resetGameBlackPanel = (UIPanel) UnityEngine.GameObject.Find("ResetGameBlackPanel").GetComponent(typeof(UIPanel));
		creditsPanel =(UIPanel)  UnityEngine.GameObject.Find("CreditsPanel").GetComponent(typeof(UIPanel));
		infoPanel = (UIPanel) UnityEngine.GameObject.Find("InfoPanel").GetComponent(typeof(UIPanel));
		
		musicPanel = (UIPanel) UnityEngine.GameObject.Find("MusicPanel").GetComponent(typeof(UIPanel));
		soundPanel = (UIPanel) UnityEngine.GameObject.Find("SoundPanel").GetComponent(typeof(UIPanel));
		resetPanel = (UIPanel) UnityEngine.GameObject.Find("ResetPanel").GetComponent(typeof(UIPanel));
		exitGamePanel = (UIPanel) UnityEngine.GameObject.Find("ExitGamePanel").GetComponent(typeof(UIPanel));
		trEnPanel = (UIPanel) UnityEngine.GameObject.Find("TR_EN_Panel").GetComponent(typeof(UIPanel));
		
		sharePanel = (UIPanel) UnityEngine.GameObject.Find("SharePanel").GetComponent(typeof(UIPanel));
		facebookPanel = (UIPanel) UnityEngine.GameObject.Find("FacebookPanel").GetComponent(typeof(UIPanel));
		twitterPanel = (UIPanel) UnityEngine.GameObject.Find("TwitterPanel").GetComponent(typeof(UIPanel));
		gc_of_Panel = (UIPanel) UnityEngine.GameObject.Find("GC_OF_Panel").GetComponent(typeof(UIPanel));
		
		fadeOutPanel= (UIPanel) UnityEngine.GameObject.Find("MenuFadeOutPanel").GetComponent(typeof(UIPanel));
		
		totalStarCountPanel = (UIPanel) UnityEngine.GameObject.Find("Total_Star_CountPanel").GetComponent(typeof(UIPanel));
		
		world_1_Panel = (UIPanel) UnityEngine.GameObject.Find("World_1_Panel").GetComponent(typeof(UIPanel));
		world_2_Panel = (UIPanel) UnityEngine.GameObject.Find("World_2_Panel").GetComponent(typeof(UIPanel));
		world_3_Panel = (UIPanel) UnityEngine.GameObject.Find("World_3_Panel").GetComponent(typeof(UIPanel));
		
		world_1_First5_Panel = (UIPanel) UnityEngine.GameObject.Find("World_1_First5").GetComponent(typeof(UIPanel));
		world_1_Second5_Panel = (UIPanel) UnityEngine.GameObject.Find("World_1_Second5").GetComponent(typeof(UIPanel));
		
		world_2_First5_Panel = (UIPanel) UnityEngine.GameObject.Find("World_2_First5").GetComponent(typeof(UIPanel));
		world_2_Second5_Panel = (UIPanel) UnityEngine.GameObject.Find("World_2_Second5").GetComponent(typeof(UIPanel));
		
		world_3_First5_Panel = (UIPanel) UnityEngine.GameObject.Find("World_3_First5").GetComponent(typeof(UIPanel));
		world_3_Second5_Panel = (UIPanel) UnityEngine.GameObject.Find("World_3_Second5").GetComponent(typeof(UIPanel));
		
		leftCornerPoint = UnityEngine.GameObject.Find("LeftCornerPoint").transform;
		trEnPanelPoint = UnityEngine.GameObject.Find("TR_EN_Panel_Point").transform;
		optionsPanelPoint = UnityEngine.GameObject.Find("OptionsPanelPoint").transform;
		socialPanelPoint = UnityEngine.GameObject.Find("SocialPanelPoint").transform;
		infoPanelPoint = UnityEngine.GameObject.Find("InfoPanelPoint").transform;
		totalStarCountPoint = UnityEngine.GameObject.Find("TotalStarCountPoint").transform;
		
		uiManager = (UIManager)UnityEngine.GameObject.Find("_UIManager_MainMenu").GetComponent(typeof(UIManager));
		audioManagerMenu = (AudioManagerMenu)UnityEngine.GameObject.Find("_AudioManager_Menu").GetComponent(typeof(AudioManagerMenu));
		achievementManager = (AchievementManagerMenu)UnityEngine.GameObject.Find("_AchievementManager_MainMenu").GetComponent(typeof(AchievementManagerMenu));
		
		
		creditsScrollList = (UIScrollList) UnityEngine.GameObject.Find("CreditsScrollList").GetComponent(typeof(UIScrollList));
		
		totalStarCountText = (SpriteText) UnityEngine.GameObject.Find("TotalStarCountText").GetComponent(typeof(SpriteText));
		
		gameCenterButton = UnityEngine.GameObject.Find("GameCenterButton");
		openFeintButton = UnityEngine.GameObject.Find("OpenFeintButton");
		
		// Hides the GameCenter button at start.
		gameCenterButton.SetActive(false);
		
		// Points
		UnityEngine.Vector3 button_vector3;
		UnityEngine.Vector3 logoPanelVector3;
		UnityEngine.Vector3 leftCornerVector3;
		UnityEngine.Vector3 optionsPanelVector3;
		UnityEngine.Vector3 socialPanelVector3;
		UnityEngine.Vector3 rightCornerVector3;
		
		// defining the distance between screen and the object
		float distance = 25;
		
		// Uses integer division before the float conversion: a 768-pixel screen gives 30 here (not
		// 30.72) and 15 for onlyDevid.
		float devidAndSubPosition = UnityEngine.Screen.height/25;
		float onlyDevid = UnityEngine.Screen.height/50;
		
		// Inset in pixels from the top-left corner for the info and back-button anchors.
		float devideVector3Value = 20;
		
		// On a 1024x768 screen this converts (512, 369, 25): the horizontal centre, 15 pixels
		// below the vertical centre.
		button_vector3 = guiCam.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width/2,UnityEngine.Screen.height/2 - onlyDevid, distance));
		// On a 1024x768 screen this converts (512, 738, 25), 30 pixels below the top edge.
		logoPanelVector3 = guiCam.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width/2,UnityEngine.Screen.height - devidAndSubPosition, distance));
		// On a 768-pixel-high screen this converts (20, 748, 25), 20 pixels in from the top-left
		// corner.
		leftCornerVector3 = guiCam.ScreenToWorldPoint(new UnityEngine.Vector3(devideVector3Value,UnityEngine.Screen.height - devideVector3Value, distance));
		// The exact top-right corner, with no inset.
		rightCornerVector3 = guiCam.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width,UnityEngine.Screen.height, distance));		
		
		// Bottom-left corner for the options anchor; the next line uses the bottom-right corner
		// for the social anchor.
		optionsPanelVector3 = guiCam.ScreenToWorldPoint(new UnityEngine.Vector3(0,0, distance));
		socialPanelVector3 = guiCam.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width,0, distance));
		
		optionsPanelPoint.position = optionsPanelVector3;
		socialPanelPoint.position = socialPanelVector3;
		
		infoPanelPoint.position = leftCornerVector3;
		totalStarCountPoint.position = rightCornerVector3;
		// The star counter and the language toggle share the top-right anchor.
		trEnPanelPoint.position = rightCornerVector3;
		
		// Only the presence of these keys unlocks worlds 2 and 3; their stored values are never
		// read.
		bool hasWorld_2_KeyExits = UnityEngine.PlayerPrefs.HasKey("Level_11Unlock");
		bool hasWorld_3_KeyExits = UnityEngine.PlayerPrefs.HasKey("Level_21Unlock");
		
		totalStarCount = UnityEngine.PlayerPrefs.GetInt("TotalStarCount", 0);
		
		totalStarCountText.Text = totalStarCount.ToString();		
		
		// Picks the world 2 button prefab from the unlock key.
		if(hasWorld_2_KeyExits)
			world_2_ButtonObj = UnityEngine.Resources.Load("Gui/World_2_Unlocked") as UnityEngine.GameObject;
		else
			world_2_ButtonObj = UnityEngine.Resources.Load("Gui/World_2_Locked") as UnityEngine.GameObject;
		
		if(hasWorld_3_KeyExits)
			world_3_ButtonObj = UnityEngine.Resources.Load("Gui/World_3_Unlocked") as UnityEngine.GameObject;
		else
			world_3_ButtonObj = UnityEngine.Resources.Load("Gui/World_3_Locked") as UnityEngine.GameObject;			
		
		// World 1 always uses the unlocked prefab.
		world_1_ButtonObj = UnityEngine.Resources.Load("Gui/World_1_Unlocked") as UnityEngine.GameObject;
		
		#region World Buttons
		UnityEngine.GameObject world_1_Button = null;
		// Spawned at the world panel's position and parented to it, so the button moves with the
		// panel's transitions.
		world_1_Button = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(world_1_ButtonObj, world_1_Panel.gameObject.transform.position, UnityEngine.Quaternion.identity);
		world_1_Button.transform.parent = world_1_Panel.gameObject.transform;
		
		((UIButton) world_1_Button.GetComponent(typeof(UIButton))).soundOnClick = FindAudioSource("ButtonClickNormal");
		
		UnityEngine.GameObject world_2_Button = null;
		world_2_Button = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(world_2_ButtonObj, world_2_Panel.gameObject.transform.position, UnityEngine.Quaternion.identity);
		world_2_Button.transform.parent = world_2_Panel.gameObject.transform;
		
		// A locked world button gets the "ButtonClickError" sound instead of the normal click.
		if(hasWorld_2_KeyExits)
			((UIButton) world_2_Button.GetComponent(typeof(UIButton))).soundOnClick = FindAudioSource("ButtonClickNormal");
		else
			((UIButton) world_2_Button.GetComponent(typeof(UIButton))).soundOnClick = FindAudioSource("ButtonClickError");
		
		UnityEngine.GameObject world_3_Button = null;
		world_3_Button = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(world_3_ButtonObj, world_3_Panel.gameObject.transform.position, UnityEngine.Quaternion.identity);
		world_3_Button.transform.parent = world_3_Panel.gameObject.transform;		
		
		if(hasWorld_3_KeyExits)
			((UIButton) world_3_Button.GetComponent(typeof(UIButton))).soundOnClick = FindAudioSource("ButtonClickNormal");
		else
			((UIButton) world_3_Button.GetComponent(typeof(UIButton))).soundOnClick = FindAudioSource("ButtonClickError");
		#endregion
		
		UnityEngine.GameObject logoPanelGameObj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(logoPanelObj, logoPanelVector3, UnityEngine.Quaternion.identity);
		logoPanel = (UIPanel) logoPanelGameObj.GetComponent(typeof(UIPanel));
		
		UnityEngine.GameObject playButtonPanelGameObj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(playButtonPanelObj, button_vector3, UnityEngine.Quaternion.identity);
		playButtonPanel = (UIPanel) playButtonPanelGameObj.GetComponent(typeof(UIPanel));
		
		// Finds the play button inside the spawned panel so its click sound can be set.
		playButtonObj = playButtonPanelGameObj.transform.Find("PlayButtonMenu").gameObject;
		playButtonObj.GetComponent<UIButton>().soundOnClick = FindAudioSource("ButtonClickNormal");
		
		// Instantiates some Panels for as a parent of some status to button objects.
		// Left Corner //
		// Parent of BackButton Object
		// This script helps us to find Audio Source in the scene. 
		// If we find in the scene, we can attach it to buttons or any status object which is attached UIButton script.
		leftCornerPoint.position = leftCornerVector3;
		UnityEngine.GameObject leftCornerButtonPanel = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(backButtonPanelObj, leftCornerPoint.position, UnityEngine.Quaternion.identity);
		leftCornerButtonPanel.transform.parent = leftCornerPoint;
		backButtonPanel = (UIPanel) leftCornerButtonPanel.GetComponent(typeof(UIPanel));
		leftCornerButtonPanel.transform.Find("BackButton").GetComponent<UIButton>().soundOnClick = FindAudioSource("ButtonClickNormal");
		
		// Sound On Off and Music On Off buttons at the startup game.
		if(audioManagerMenu.muteSound == true)
			soundPanel.gameObject.transform.Find("SoundOnOff").GetComponent<UIStateToggleBtn>().SetToggleState(1);
		
		if(audioManagerMenu.muteMusic == true)
			musicPanel.gameObject.transform.Find("MusicOnOff").GetComponent<UIStateToggleBtn>().SetToggleState(1);
	}
	
	public virtual System.Collections.IEnumerator Start()
	{
		// The parameterless overload wires the shared click sound to the options and social
		// buttons.
		FindAudioSource();
		// Enables ChangeLanguage's notification branch.
		languageButtonState = 1;
		yield break;
	}
	
	// Update() - Every frame, Update() will be called once.
	public virtual void Update ()
	{
		// Auto-scrolls only while no finger touches the screen, so a manual drag on the list is
		// not fought each frame.
		if(canScroll == true && UnityEngine.Input.touchCount == 0)
		{
			// Advancing by deltaTime/30 covers the 0-to-1 range in about 30 seconds.
			creditsScrollList.ScrollPosition += (UnityEngine.Time.deltaTime / 30);
			
			// When the Credits scroll list is completed, read the achievements info(score and achievement name)
			if(creditsScrollList.ScrollPosition > 1)
				achievementManager.ReadAllCreditsInfo();
			
			// If the credits panel scroll is completed, reset the credits panel scroll letters from the top location.
			if(creditsScrollList.ScrollPosition > 1.05f)
				creditsScrollList.ScrollPosition = -0.05f;
		}
	}
	
	// Use this function for attaching audio source on ui buttons
	/*
	# CAUTION!!! BE CAREFULL!!! 
	# If you want to add new button into the main menu, don't forget to attach Audio Source which user defined on Main Menu scene.
	# Because, if you didn't attach to it, the Button don't produce your audio sound file when it is clicked!!!
	*/
	public virtual UnityEngine.AudioSource FindAudioSource (string audioName)
	{
		// Looks up a scene object by exact name and returns its AudioSource; a missing name makes
		// Find return null and this line throws.
		return (UnityEngine.AudioSource) UnityEngine.GameObject.Find(audioName).GetComponent(typeof(UnityEngine.AudioSource));
	}
	
	
	public virtual void World_1_Levels ()
	{
		// Each world handler passes its own pair of level panels and its world number to
		// CallLevels.
		CallLevels(world_1_First5_Panel, world_1_Second5_Panel, 1);
	}
	
	public virtual void World_2_Levels ()
	{
		CallLevels(world_2_First5_Panel, world_2_Second5_Panel, 2);
	}
	
	public virtual void World_3_Levels ()
	{
		CallLevels(world_3_First5_Panel, world_3_Second5_Panel, 3);
	}
	
	/*
		Call Level Method takes three parameters. 
		1 - UIPanel, it is required for invoking the level buttons.
		2 - UIPanel, it is required for invoking the level buttons.
		3 - int, it is required to understand which level player selected and switches the level as level.
	*/
	public virtual void CallLevels (UIPanel firstPanel, UIPanel secondPanel, int worldLevel)
	{
		// Acts only at step 2. The increment blocks repeat taps while the transitions run.
		if(currentStep == 2)
		{
			currentStep ++;
			currentWorldLevel = worldLevel;
			// Dismisses the menu camera panel and all three world panels, whichever world was
			// chosen.
			mainMenuCameraPenel.StartTransition("Dismiss Back");
			world_1_Panel.StartTransition("Dismiss Back");
			world_2_Panel.StartTransition("Dismiss Back");
			world_3_Panel.StartTransition("Dismiss Back");
		
			firstPanel.StartTransition("Bring In Forward");
			secondPanel.StartTransition("Bring In Forward");
		
			totalStarCountPanel.StartTransition("Bring In Forward");
		
			// Clears UIManager's blockInput after the level panels start coming in.
			uiManager.blockInput = false;
		}
	}
	
	public virtual void CallOptionsPanel ()
	{
		// Opens from state 1 and closes from state 2, moving the options panel and its three icons
		// together.
		if(optionsButtonState == 1)
		{
			optionsPanel.StartTransition("Bring In Forward");
			OptionsPanelIconForward();
			optionsButtonState ++;
		}
		else if(optionsButtonState == 2)
		{
			optionsPanel.StartTransition("Bring In Back");
			OptionsPanelIconBack();
			optionsButtonState --;
		}
	}
	
	public virtual void CallSocialPanels()
	{
		// Only the three icon panels move; sharePanel itself gets no transition here.
		if(shareButtonState == 1)
		{
			SocialPanelIconForward();
			shareButtonState ++;
		}
		else if(shareButtonState == 2)
		{
			SocialPanelIconBack();
			shareButtonState --;
		}
	}
	
	/*
		User created OptionsPanelIconForward() Method
		If Options Buttton in the Main Menu be clicked, we start some moves on some icon images from down to forward.
		Bring In Forward
		pre 		- player click options button
		post		- No parameters
	*/
	public virtual void OptionsPanelIconForward ()
	{
		musicPanel.StartTransition("Bring In Forward");
		soundPanel.StartTransition("Bring In Forward");
		resetPanel.StartTransition("Bring In Forward");
	} //end OptionsPanelIconForward()
	
	/*
		User created OptionsPanelIconBack() Method
		If wants to come back from Options Panel to Main Menu, we start some moves on some icon images from forward to down.
		Bring In Back
		pre 		- player click options button
		post		- No parameters
	*/
	public virtual void OptionsPanelIconBack ()
	{
		musicPanel.StartTransition("Bring In Back");
		soundPanel.StartTransition("Bring In Back");
		resetPanel.StartTransition("Bring In Back");
	} //end OptionsPanelIconBack()
	
	public virtual void SocialPanelIconForward()
	{
		facebookPanel.StartTransition("Bring In Forward");
		twitterPanel.StartTransition("Bring In Forward");
		gc_of_Panel.StartTransition("Bring In Forward");
	}
	
	public virtual void SocialPanelIconBack()
	{
		facebookPanel.StartTransition("Bring In Back");
		twitterPanel.StartTransition("Bring In Back");
		gc_of_Panel.StartTransition("Bring In Back");
	}
	
	public virtual void SoundFXOnOff ()
	{
		// Muting works only while the options icons are shown (state 2).
		if(optionsButtonState == 2)
			audioManagerMenu.MuteSoundFX();
	}
	
	public virtual void MusicOnOff ()
	{
		if(optionsButtonState == 2)
			audioManagerMenu.MuteMusic();
	}
	
	public virtual void FindAudioSource ()
	{
		// Every button wired here shares the one "ButtonClickNormal" AudioSource. Toggle buttons
		// take it as soundToPlay and plain buttons as soundOnClick, and each named child must
		// exist under its panel.
		UnityEngine.AudioSource audioSource = null;
		audioSource = (UnityEngine.AudioSource) UnityEngine.GameObject.Find("ButtonClickNormal").GetComponent(typeof(UnityEngine.AudioSource));
		
		((UIButton) optionsPanel.gameObject.transform.Find("Options_Button").GetComponent(typeof(UIButton))).soundOnClick = audioSource;
		
		((UIStateToggleBtn) musicPanel.gameObject.transform.Find("MusicOnOff").GetComponent(typeof(UIStateToggleBtn))).soundToPlay = audioSource;
		((UIButton) resetPanel.gameObject.transform.Find("ResetGame").GetComponent(typeof(UIButton))).soundOnClick = audioSource;
		((UIStateToggleBtn) soundPanel.gameObject.transform.Find("SoundOnOff").GetComponent(typeof(UIStateToggleBtn))).soundToPlay = audioSource;
		
		((UIButton) sharePanel.gameObject.transform.Find("ShareButton").GetComponent(typeof(UIButton))).soundOnClick = audioSource;
		((UIButton) twitterPanel.gameObject.transform.Find("TwitterButton").GetComponent(typeof(UIButton))).soundOnClick = audioSource;
		((UIButton) facebookPanel.gameObject.transform.Find("FacebookButton").GetComponent(typeof(UIButton))).soundOnClick = audioSource;
		((UIButton) infoPanel.gameObject.transform.Find("InfoButton").GetComponent(typeof(UIButton))).soundOnClick = audioSource;
		((UIButton) gc_of_Panel.gameObject.transform.Find("OpenFeintButton").GetComponent(typeof(UIButton))).soundOnClick = audioSource;
	}
	
	public virtual void CallResetGamePanel ()
	{
		// Opens only from state 1, so a second tap while the dialog is open does nothing.
		if(resetButtonState == 1)
		{
			resetButtonState ++;
			resetGamePanel.StartTransition("Bring In Forward");
			resetGameBlackPanel.StartTransition("Bring In Forward");
		}
	}
	
	public virtual void CloseResetGamePanel ()
	{
			// Hides the dialog and its black backdrop, then lowers resetButtonState back toward 1.
			resetGamePanel.StartTransition("Bring In Back");
			resetGameBlackPanel.StartTransition("Bring In Back");
			resetButtonState --;
	}
	
	public virtual System.Collections.IEnumerator ResetGame ()
	{
		// Erases every PlayerPrefs key, including the star total, the world unlock keys and the
		// saved language, then posts "LoadNextLevel" and reloads "MainMenu" after one second.
		UnityEngine.PlayerPrefs.DeleteAll();
		NotificationCenter.DefaultCenter().PostNotification(this, "LoadNextLevel");
		StartCoroutine(LoadLevel("MainMenu", 1));
		// Returns an empty enumerator, so all the work above runs at once when the method is
		// called rather than over frames.
		return new object[0].GetEnumerator();
	}
	
	public virtual System.Collections.IEnumerator LoadLevel (string levelName, float waitTime)
	{
		// WaitForSeconds counts scaled time, so timeScale is restored to 1 first; at 0 the wait
		// would never end.
		UnityEngine.Time.timeScale = 1;
		yield return new UnityEngine.WaitForSeconds(waitTime);
		UnityEngine.Application.LoadLevelAsync(levelName);
	}
	
	public virtual void ChangeLanguage ()
	{
		// The child "TR_EN_Button" must exist under the language panel.
		UIStateToggleBtn trEnButton = (UIStateToggleBtn) trEnPanel.gameObject.transform.Find("TR_EN_Button").gameObject.GetComponent(typeof(UIStateToggleBtn));
		
		if(languageButtonState == 1)
		{
			string turkishState = "TR";
			string englishState = "EN";
			
			// The language posted and saved is the opposite of the button's StateName at the time
			// of the call: a "TR" state saves "EN", and an "EN" state saves "TR".
			if(trEnButton.StateName == turkishState)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "Language_EN");
				UnityEngine.PlayerPrefs.SetString("Language", "EN");
			}
			else if(trEnButton.StateName == englishState)
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "Language_TR");
				UnityEngine.PlayerPrefs.SetString("Language", "TR");
			}
		}
		else
		trEnButton.ToggleState();
	}
	
	public virtual void CloseExitGamePanel ()
	{
		// Hides the exit dialog, then runs Back().
		exitGamePanel.StartTransition("Bring In Back");
		
		Back();
	}
	
	public virtual void QuitGame ()
	{
		// Posts "QuitGame". Closing the app happens only in CloseApp, the "CloseApp" observer
		// registered in Awake.
		NotificationCenter.DefaultCenter().PostNotification(this, "QuitGame");
	}
	
	public virtual void CloseApp ()
	{
		StartCoroutine(Quit());
	}
	
	public virtual System.Collections.IEnumerator Quit ()
	{
		// Waits 0.25 seconds of scaled time before quitting.
		yield return new UnityEngine.WaitForSeconds(0.25f);
		UnityEngine.Application.Quit();
	}
	
	public virtual void TwitterPage ()
	{
		UnityEngine.Application.OpenURL("https://twitter.com/SampleStudioPage");
	}
	
	public virtual void FacebookPage ()
	{
		UnityEngine.Application.OpenURL("http://facebook.com/SampleStudioPage");
	}
	
	public virtual void ListItemInvoke ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
