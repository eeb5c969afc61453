/*
 * Runs the in-level button and panel layer of a runner game. Awake looks up scene objects by name
 * or tag, pins pivots to the screen edges through the GUI camera, reads this level's star flags
 * and positions from PlayerPrefs, and spawns the star placeholders and the level-name panel. Start
 * must follow Awake, because it finds the level-name clone by the name Awake gives it. Button
 * handlers forward input to RunnerController, and the GameOver and EndOfLevel coroutines are named
 * after the notifications this object observes. Pausing switches Time.timeScale between 0 and 1,
 * and the onLoadLevel flag lets only the first scene-load request through.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonPanelManager : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake, except runnerController, which is cached in Start; later methods use these
    /// without null checks.
    /// </summary>
    Camera guiCam;
    RunnerController runnerController;
    GameManager gameManager;	
    AudioManager audioManager;
    UIManager uiManager;

    //initializer
    float safeZPosition = 20;
    bool levelHasStarted;
    /// <summary>
    /// Awake moves these pivots to screen corners and edges, and the buttons under them follow.
    /// </summary>
    Transform stopButtonPivot, directionButtonsPivot, upperLeftCornerObjects, upperRightCornerObjects, newRecordPanelPoint;
    /// <summary>
    /// Set by the first RestartLevel, LoadNextLevel or LoadMainMenu call, so later clicks in this
    /// scene start no second load.
    /// </summary>
    bool onLoadLevel;
    /// <summary>
    /// gamePaused is read by ResumeGame, so a pause made during the resume delay keeps time frozen.
    /// </summary>
    public bool canGoMainMenu, gamePaused;
    
    //GUI references
    UIButton buttonStop, playButtonGlobal;
    /// <summary>
    /// Shown and hidden only through StartTransition, using the named transitions "Bring In
    /// Forward", "Bring In Back" and "Dismiss Back".
    /// </summary>
    UIPanel gameOverTextPanel, homeRestartPanel, semiTransparentBlockPanel, mainScorePanel, fadeOutPanel, globalPanelButtons, globalPanelLifeIcon, nextLevelPanel, retryLevelPanel, homeButtonPanel, playPanel, levelNameTextPanel;
    public UIStateToggleBtn pauseButton;

    //set to true when button is pressed during gameplay - disables accidental clicking after the game has ended
    public bool gameEnded;

    //references to star objects
    public bool star_1_Complete, star_2_Complete, star_3_Complete;
    Transform star_1_Point, star_2_Point, star_3_Point;
    /// <summary>
    /// PlayerPrefs keys of the form Level_&lt;currentLevelIndex&gt;_Star_&lt;n&gt;; for level 4,
    /// star 2 the key is "Level_4_Star_2".
    /// </summary>
    string star_1_save, star_2_save, star_3_save;
    /// <summary>
    /// A value of 1 means the star was saved in an earlier run; any other value, including the 0
    /// returned for a missing key, means it was not.
    /// </summary>
    int     star_1_exist, star_2_exist, star_3_exist;
    float star_1_savedXPos, star_1_savedYPos, star_2_savedXPos, star_2_savedYPos, star_3_savedXPos, star_3_savedYPos;
    /// <summary>
    /// Saved in Awake so that restored star positions keep their scene depth and change only in x
    /// and y.
    /// </summary>
    float defaultStarZPos;

    //Game Object Panels
    public GameObject starObjectPanel, starEmpty, whiteGlow, starObjectFX, newRecordPanel, playButtonSunShine;
    GameObject instantiatedSunShine;
    public GameObject levelNameText;

    public virtual void Awake ()
    {
        //set delegate for notification
        NotificationCenter.DefaultCenter().AddObserver(this,"GameOver");
        NotificationCenter.DefaultCenter().AddObserver(this,"EndOfLevel");
        
        //get GUI elements
        guiCam = (Camera) GameObject.FindGameObjectWithTag("guiCam").GetComponent(typeof(Camera));
        gameManager = (GameManager) GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));		
        audioManager = (AudioManager) GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager));
        uiManager = (UIManager) GameObject.Find("_UIManager_InGame").GetComponent(typeof(UIManager));
        star_1_Point = (Transform) GameObject.Find("Star_1_Point").GetComponent(typeof(Transform));
        star_2_Point = (Transform) GameObject.Find("Star_2_Point").GetComponent(typeof(Transform));
        star_3_Point = (Transform) GameObject.Find("Star_3_Point").GetComponent(typeof(Transform));
        newRecordPanelPoint = (Transform) GameObject.Find("NewRecordPanelPoint").GetComponent(typeof(Transform));
        buttonStop = (UIButton)GameObject.Find("StopButton").GetComponent(typeof(UIButton));
        pauseButton = (UIStateToggleBtn)GameObject.Find("PauseButton").GetComponent(typeof(UIStateToggleBtn));
        playButtonGlobal = (UIButton)GameObject.Find("PlayButtonGlobal").GetComponent(typeof(UIButton));
        gameOverTextPanel = (UIPanel) GameObject.Find("GameOverTextPanel").GetComponent(typeof(UIPanel));
        homeRestartPanel = (UIPanel) GameObject.Find("HomeRestartPanel").GetComponent(typeof(UIPanel));
        semiTransparentBlockPanel = (UIPanel) GameObject.Find("SemiTransparentBlockPanel").GetComponent(typeof(UIPanel));
        mainScorePanel = (UIPanel) GameObject.Find("MainScorePanel").GetComponent(typeof(UIPanel));
        fadeOutPanel = (UIPanel) GameObject.Find("FadeOutPanel").GetComponent(typeof(UIPanel));
        globalPanelButtons = (UIPanel) GameObject.Find("GlobalPanel_Buttons").GetComponent(typeof(UIPanel));
        globalPanelLifeIcon = (UIPanel) GameObject.Find("GlobalPanel_LifeIcon").GetComponent(typeof(UIPanel));
        nextLevelPanel = (UIPanel) GameObject.Find("NextLevelPanel").GetComponent(typeof(UIPanel));
        retryLevelPanel = (UIPanel) GameObject.Find("RetryLevelPanel").GetComponent(typeof(UIPanel));
        homeButtonPanel = (UIPanel) GameObject.Find("HomeButtonPanel").GetComponent(typeof(UIPanel));
        playPanel = (UIPanel) GameObject.Find("PlayPanel").GetComponent(typeof(UIPanel));
        stopButtonPivot = GameObject.Find("StopButtonPivot").transform;
        directionButtonsPivot = GameObject.Find("DirectionButtonsPivot").transform;
        upperLeftCornerObjects = GameObject.Find("PAUSE_LIFE_ICONS").transform;
        upperRightCornerObjects = GameObject.Find("MissionPanelAligner").transform;
        
        //hide button if level doesn't allow it
        if (!gameManager.allowToStop) 
            buttonStop.gameObject.SetActive(false);
            
        //get the screen bound from the camera
        Vector3 rightSide = guiCam.ScreenToWorldPoint(new Vector3 (Screen.width, 0, safeZPosition));
        // Each corner is the screen point placed safeZPosition (20) units in front of the GUI
        // camera, so for example rightSide is the world point under the bottom-right pixel at that
        // depth.
        Vector3 leftSide = guiCam.ScreenToWorldPoint(new Vector3 (0, 0, safeZPosition));
        // Screen.width / 2 is integer division, so a 1025-pixel-wide screen gives x = 512.
        Vector3 middle = guiCam.ScreenToWorldPoint(new Vector3 (Screen.width / 2, Screen.height / 2, safeZPosition));
        Vector3 topLeft = guiCam.ScreenToWorldPoint(new Vector3 (0, Screen.height, safeZPosition));
        Vector3 topRight = guiCam.ScreenToWorldPoint(new Vector3 (Screen.width, Screen.height, safeZPosition));

        //position the buttons relative to the screen position from the line above
        directionButtonsPivot.position = rightSide;
        stopButtonPivot.position = leftSide;
        upperLeftCornerObjects.position = topLeft;
        upperRightCornerObjects.position = topRight;
       	playButtonGlobal.gameObject.transform.position = middle; 
       	
       	//save default star Z position
       	defaultStarZPos = star_1_Point.position.z;
       	
       	//get star player pref value here - has to be before instantiate reference
       	star_1_save = "Level_" + gameManager.currentLevelIndex + "_" +  "Star" + "_" + "1";
        star_2_save = "Level_" + gameManager.currentLevelIndex + "_" +  "Star" + "_" + "2";
        star_3_save = "Level_" + gameManager.currentLevelIndex + "_" +  "Star" + "_" + "3";
        // GetInt returns 0 for a missing key, so a level never cleared reads as having no stars.
        star_1_exist = PlayerPrefs.GetInt(star_1_save);
        star_2_exist = PlayerPrefs.GetInt(star_2_save);
        star_3_exist = PlayerPrefs.GetInt(star_3_save);
        
        // If even one star was earned, all three stars are moved to saved x/y positions; GetFloat
        // returns 0 for any position key that was never saved.
        if(star_1_exist == 1 || star_2_exist == 1 || star_3_exist == 1){
        	//re-position star objects by saved pref vector remember position
        	string valueString = "Level_" + gameManager.currentLevelIndex.ToString();
        	string star_1_savedXPos_String = valueString + "_" + "star_1" + "_" +  "savedXPos";
        	string star_1_savedYPos_String = valueString + "_" + "star_1" + "_" +  "savedYPos";
        	string star_2_savedXPos_String = valueString + "_" + "star_2" + "_" +  "savedXPos";
        	string star_2_savedYPos_String = valueString + "_" + "star_2" + "_" +  "savedYPos";
        	string star_3_savedXPos_String = valueString + "_" + "star_3" + "_" +  "savedXPos";
        	string star_3_savedYPos_String = valueString + "_" + "star_3" + "_" +  "savedYPos";
        	star_1_savedXPos = PlayerPrefs.GetFloat(star_1_savedXPos_String);
        	star_1_savedYPos = PlayerPrefs.GetFloat(star_1_savedYPos_String);
        	star_2_savedXPos = PlayerPrefs.GetFloat(star_2_savedXPos_String);
        	star_2_savedYPos = PlayerPrefs.GetFloat(star_2_savedYPos_String);
        	star_3_savedXPos = PlayerPrefs.GetFloat(star_3_savedXPos_String);
        	star_3_savedYPos = PlayerPrefs.GetFloat(star_3_savedYPos_String);
        	//maintain default z position
        	star_1_Point.localPosition = new Vector3(star_1_savedXPos, star_1_savedYPos, defaultStarZPos);
        	star_2_Point.localPosition = new Vector3(star_2_savedXPos, star_2_savedYPos, defaultStarZPos);
        	star_3_Point.localPosition = new Vector3(star_3_savedXPos, star_3_savedYPos, defaultStarZPos);
        }
       	
       	//instantiateObject
       	InstantiateObject(whiteGlow, star_1_Point, 2f);
        // The glow sits 2 units deeper in z than its star point, and the empty star sits 1 unit
        // deeper, so each glow spawns farther along z than the empty star.
        InstantiateObject(whiteGlow, star_2_Point, 2f);
        InstantiateObject(whiteGlow, star_3_Point, 2f);
       	
       	//if star object doesn't exist	
        if(star_1_exist == 1)
        	InstantiateStarOnly(star_1_Point);
        else
        	InstantiateObject(starEmpty, star_1_Point, 1f);
        	
        // An earned star gets a full star panel tinted white; an unearned one gets the starEmpty
        // placeholder.
        if(star_2_exist == 1)
        	InstantiateStarOnly(star_2_Point);
        else
        	InstantiateObject(starEmpty, star_2_Point, 1f);

        if(star_3_exist == 1)
        	InstantiateStarOnly(star_3_Point);
        else
        	InstantiateObject(starEmpty, star_3_Point, 1f);
        
        //instantiate levelName
        Camera guiCamLevelName = (Camera) GameObject.FindGameObjectWithTag("guiCam").GetComponent(typeof(Camera));
        // A depth of 25, not safeZPosition, so this panel sits farther from the GUI camera than
        // the edge-pinned buttons.
        float zPosition = 25;
        Vector3 top;
        // Height uses float division: on a 1080-pixel-tall screen the point is about 348.4 pixels
        // up from the bottom, horizontally centred.
        top = guiCamLevelName.ScreenToWorldPoint(new Vector3 (Screen.width / 2, Screen.height / 3.1f, zPosition));
		GameObject clone = Instantiate(levelNameText, top, Quaternion.identity) as GameObject;
        // Renamed so that Start can find the clone by this exact name; without it the name would
        // carry Unity's "(Clone)" suffix.
        clone.name = "LevelNameTextPanel";
    }
    
    public virtual void Start ()
    {
        // Looked up in Start, not Awake, so the Player object's own Awake has already run.
        runnerController = (RunnerController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(RunnerController));
        
        //use sunshine instead of white glow as reference point
        float lcXPos = -4;
        float lcZPos = 2;
        // The sunshine spawns 4 units left of the play button and 2 units deeper in z.
        Vector3 lightPos = playButtonGlobal.transform.position + new Vector3(lcXPos, 0, lcZPos);
        instantiatedSunShine = (GameObject)Instantiate(playButtonSunShine, lightPos, Quaternion.identity);
        
        //make sunshine and playButton child of new panel
        globalPanelLifeIcon.MakeChild(playButtonGlobal.gameObject);
        // Both objects are moved under the life-icon panel, so its transitions carry the play
        // button and the sunshine with it.
        globalPanelLifeIcon.MakeChild(instantiatedSunShine);
        
        //levelNameTextPanel
        levelNameTextPanel = (UIPanel) GameObject.Find("LevelNameTextPanel").GetComponent(typeof(UIPanel));	
       	// Keeps the clone's x and z but sets its world y to 1500; the pause transitions then bring
       	// it in and send it away.
       	float yyPos = 1500;
       	Vector3 tempLNP = levelNameTextPanel.gameObject.transform.position;	
       	tempLNP.y = yyPos;
        levelNameTextPanel.gameObject.transform.position = tempLNP;

        //find audiosource - check mute settings - part 2
        FindAudioSource();
    }
    
    public virtual void XPositive()
    {
    }
    
    public virtual void XNegative()
    {
    }
    
    public virtual void YPositive()
    {
        // Forwards directly to the runner; these handlers add no checks of their own.
        runnerController.YPositive();
    }
    
    public virtual void YNegative()
    {
        runnerController.YNegative();
    }

    //general button panel functions---------------------------------

    public virtual void TapCheck()
    {
        // On the ground or on a rope the stop button fires once and calls TapCheck; in the air it
        // repeats and calls TapStationaryCheck instead.
        if(runnerController.character.isGrounded || runnerController.onTheRope)
        {
            buttonStop.repeat = false;
            runnerController.TapCheck();
        }
        else
        {
            buttonStop.repeat = true;
            runnerController.TapStationaryCheck();
        }
    }
    
    public virtual void LevelStart ()
    {
        // Runs only while the pause toggle is in state 0, so a press made while paused does not
        // start the level.
        if(pauseButton.StateNum == 0){
            NotificationCenter.DefaultCenter().PostNotification(this,"LevelHasStarted");
            levelHasStarted = true;
            runnerController.activateButtons = true;
            //controls if character should be slowing down or not in His running functions
            runnerController.stopping = false;
            runnerController.beginToRun = true;
            // The sunshine is reparented under the play button so that the Destroy one second
            // later removes both.
            instantiatedSunShine.transform.parent = playButtonGlobal.gameObject.transform;
            Destroy(playButtonGlobal.gameObject, 1);
        }
    }
    
    public virtual void TryAgainTextPanelBringInForward(){
        gameOverTextPanel.StartTransition("Bring In Forward");
    }
    
    public virtual void YesNoButtonPanelBringInForward(){
        homeRestartPanel.StartTransition("Bring In Forward");
    }
    
    /// <summary>
    /// Timeline in scaled seconds: at 0, gameEnded is set and sound 2 plays; at 0.4 the try-again
    /// panel appears; at 0.5 sound 1 plays and the yes/no panel and fade panel come in while the
    /// in-game HUD panels leave.
    /// </summary>
    public virtual IEnumerator GameOver(){
        gameEnded = true;
        StartCoroutine(audioManager.PlaySound(2));
        yield return new WaitForSeconds(0.4f);
        canGoMainMenu = true;
        TryAgainTextPanelBringInForward();
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(audioManager.PlaySound(1));
        
        fadeOutPanel.StartTransition("Bring In Back");
        YesNoButtonPanelBringInForward();
        
        //unparent pause button to this panel so it doesnt warp when panel is hidden
        globalPanelLifeIcon.MakeChild(pauseButton.gameObject);
        // Runs after the pause button has been reparented, so the button leaves with this panel.
        globalPanelButtons.StartTransition("Dismiss Back");
        globalPanelLifeIcon.StartTransition("Dismiss Back");
    }
    
    public virtual void RestartLevel ()
    {
        if(!onLoadLevel){
            onLoadLevel = true;
            NotificationCenter.DefaultCenter().PostNotification(this,"RestartLevel");
            // Application.loadedLevelName reloads the current scene after a 1-second delay.
            StartCoroutine(LoadLevel(Application.loadedLevelName, 1));
		}
    }
    
    public virtual void LoadNextLevel ()
    {
        if(!onLoadLevel){
            onLoadLevel = true;
            // Worked cases: index 5 loads "Level_6"; index 9, 19 or 29 skips one and loads
            // "Level_11", "Level_21" or "Level_31"; index 10, 20 or 30 returns to "MainMenu".
            int nextLevel = gameManager.currentLevelIndex + 1;
            int nextNextLevel = gameManager.currentLevelIndex + 2;
            string nextLevelString = "Level_" + nextLevel.ToString();
            string nextNextLevelString = "Level_" + nextNextLevel.ToString();
            if(gameManager.currentLevelIndex == 9 || gameManager.currentLevelIndex == 19 || gameManager.currentLevelIndex == 29){
                NotificationCenter.DefaultCenter().PostNotification(this,"LoadNextLevel");
                StartCoroutine(LoadLevel(nextNextLevelString, 1));
            }else if(gameManager.currentLevelIndex == 10 || gameManager.currentLevelIndex == 20 || gameManager.currentLevelIndex == 30){
                NotificationCenter.DefaultCenter().PostNotification(this,"LoadMainMenu");
                StartCoroutine(LoadLevel("MainMenu", 1));
            }else{
                NotificationCenter.DefaultCenter().PostNotification(this,"LoadNextLevel");
                StartCoroutine(LoadLevel(nextLevelString, 1));
            }
		}
    }
    
    public virtual void LoadMainMenu ()
    {
        if(!onLoadLevel){
            onLoadLevel = true;
            NotificationCenter.DefaultCenter().PostNotification(this,"LoadMainMenu");
            StartCoroutine(LoadLevel("MainMenu", 1));
		}
    }
    
    public virtual IEnumerator LoadLevel (string levelName, float waitTime)
    {
        // Time scale is reset first, because WaitForSeconds counts scaled time and would never
        // finish if the game were paused at 0.
        Time.timeScale = 1;
        yield return new WaitForSeconds(waitTime);
        // The returned operation is not kept; the new scene replaces this one when loading
        // completes.
        Application.LoadLevelAsync(levelName);
    }
    
    //delegate to when game was passed
    public virtual IEnumerator EndOfLevel()
    {
        // Also blocks late pause presses, because PauseGame checks gameEnded.
        gameEnded = true;
        StartCoroutine(EndOfLevelAudioPlay());
        semiTransparentBlockPanel.StartTransition("Bring In Forward");
        mainScorePanel.StartTransition("Bring In Forward");
        fadeOutPanel.StartTransition("Bring In Forward");
        //unparent pause button to this panel so it doesnt warp when panel is hidden
        globalPanelLifeIcon.MakeChild(pauseButton.gameObject);
        
        globalPanelButtons.StartTransition("Bring In Back");
        globalPanelLifeIcon.StartTransition("Bring In Back");
        // Waits one frame after starting the transitions before awarding stars.
        yield return null;
        float waitTime = 0.4f;
        float scorePanelWaitTime = 0.8f;
        
        // These locals hide the fields of the same name but build the same keys Awake built.
        string star_1_save = "Level_" + gameManager.currentLevelIndex + "_" +  "Star" + "_" + "1";
        string star_2_save = "Level_" + gameManager.currentLevelIndex + "_" +  "Star" + "_" + "2";
        string star_3_save = "Level_" + gameManager.currentLevelIndex + "_" +  "Star" + "_" + "3";
            
        //set new starPrefs
        if(star_1_Complete){
            // Only a star completed this run and not already saved is written and animated; each
            // one adds 0.4 seconds, so two new stars delay the score by 0.8 seconds.
            if(star_1_exist != 1){
                PlayerPrefs.SetInt(star_1_save, 1);
                StartCoroutine(InstantiateStarAndFX(star_1_Point, 4, starObjectFX));
                yield return new WaitForSeconds(waitTime);
            }
        }
        if(star_2_Complete){
            if(star_2_exist != 1){
                PlayerPrefs.SetInt(star_2_save, 1);
                StartCoroutine(InstantiateStarAndFX(star_2_Point, 4, starObjectFX));
                yield return new WaitForSeconds(waitTime);
            }
        }
        if(star_3_Complete){
            if(star_3_exist != 1){
                PlayerPrefs.SetInt(star_3_save, 1);
                StartCoroutine(InstantiateStarAndFX(star_3_Point, 4, starObjectFX));
                yield return new WaitForSeconds(waitTime);
            }
        }
        yield return null;
        // Found by tag only now, after the stars; the score panel then counts after its own
        // 0.8-second wait.
        ScoreManager scoreManager = (ScoreManager) GameObject.FindGameObjectWithTag("scoreManager").GetComponent(typeof(ScoreManager));
        StartCoroutine(scoreManager.CallScore(scorePanelWaitTime));
    }
    
    public virtual IEnumerator EndOfLevelAudioPlay(){
        // Polls once per frame until the runner's x movement is no longer positive, then plays
        // sound 6.
        while(runnerController.moveVector.x > 0){
            yield return null;
        }
        StartCoroutine(audioManager.PlaySound(6));
    }

    //game pause/play functions, and on pause button panels
    public virtual void PauseGame(){
        // Presses in the first second after load or after the game ends are undone by forcing the
        // toggle back to state 0.
        if(Time.timeSinceLevelLoad <= 1 || gameEnded){
            ///player presses pause button to quickly
            pauseButton.SetToggleState(0);
        }else{
            StartCoroutine(audioManager.PlaySound(1));
            // State 1 is the paused state; state 0 means running.
            if(pauseButton.StateNum == 1){
                gamePaused = true;
                // A time scale of 0 freezes movement and every WaitForSeconds, which is why
                // ResumeGame waits on real time.
                Time.timeScale = 0;
                semiTransparentBlockPanel.StartTransition("Bring In Back");
                mainScorePanel.StartTransition("Bring In Back");
                fadeOutPanel.StartTransition("Bring In Back");
                globalPanelButtons.StartTransition("Dismiss Back");
                globalPanelLifeIcon.StartTransition("Dismiss Back");
                levelNameTextPanel.StartTransition("Bring In Forward");
                CallPauseButtonPanel();
            }else{
                gamePaused = false;
                semiTransparentBlockPanel.StartTransition("Dismiss Back");
                mainScorePanel.StartTransition("Dismiss Back");
                fadeOutPanel.StartTransition("Dismiss Back");
                globalPanelButtons.StartTransition("Bring In Forward");
                globalPanelLifeIcon.StartTransition("Bring In Forward");
                levelNameTextPanel.StartTransition("Dismiss Back");
                SendBackPauseButtonsPanel();
                // Time stays frozen for another half second of real time after the panels start
                // leaving.
                StartCoroutine(ResumeGame());
            }
            // Clears the UI manager's input block on both branches, after each pause or resume.
            uiManager.blockInput = false;
        }
    }
    
    public virtual void PlayGame ()
    {
        // Reuses PauseGame; the branch it takes depends on the StateNum that the "pause" state
        // sets.
        pauseButton.SetToggleState("pause");
        PauseGame();
    }
	
	//add a realtimedelay to resume game
	public virtual IEnumerator ResumeGame ()
	{
      // Uses realtimeSinceStartup because scaled time is 0 while paused.
      float timeNow = Time.realtimeSinceStartup;
      float waitOffset = 0.5f;

	  while(Time.realtimeSinceStartup < timeNow + waitOffset)
		yield return null;

      // If the game was paused again during the 0.5-second wait, the time scale stays at 0.
      if(!gamePaused)
        Time.timeScale = 1;
    }
    
    public virtual IEnumerator InstantiateStarAndFX(Transform instatiateTransform, float waitTime, GameObject fx)
    {
        // The star panel is placed at the point and parented to it; it stays hidden until the
        // transition after waitTime, which is 4 seconds from EndOfLevel.
        GameObject starObject = Instantiate(starObjectPanel, instatiateTransform.position, Quaternion.identity) as GameObject;
        UIPanel panel = (UIPanel) starObject.GetComponent(typeof(UIPanel));
        starObject.transform.parent = instatiateTransform;
        yield return new WaitForSeconds(waitTime);
        panel.StartTransition("Bring In Forward");
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(audioManager.PlaySound(5));
        
        // Each new star raises the pitch of sound 5 by 0.15, so three new stars leave it 0.45
        // higher; this class never lowers it again.
        audioManager.soundFXSource[5].pitch = audioManager.soundFXSource[5].pitch + 0.15f;
        GameObject fxObject = Instantiate(fx, starObject.transform.position, fx.transform.rotation) as GameObject;
        fxObject.transform.parent = starObject.transform;
    }
    
    public virtual void InstantiateStarOnly(Transform instatiateTransform)
    {
        // Needs the prefab to contain children named exactly "Star" and "StarGlow", whose colours
        // are set to white to show an earned star.
        GameObject starObject = Instantiate(starObjectPanel, instatiateTransform.position, Quaternion.identity) as GameObject;
        UIPanel panel = (UIPanel) starObject.GetComponent(typeof(UIPanel));
        UIButton starButton = (UIButton) starObject.transform.Find("Star").GetComponent(typeof(UIButton));
        UIButton starGlow = (UIButton) starObject.transform.Find("StarGlow").GetComponent(typeof(UIButton));
        starObject.transform.parent = instatiateTransform;
        starButton.SetColor(new Color(1,1,1));
        starGlow.SetColor(new Color(1,1,1));
    }
	
	/// <summary>
	/// Spawns the prefab at the transform's position shifted by offsetZ in world z, and parents it
	/// to that transform so it moves with the transform.
	/// </summary>
	public virtual void InstantiateObject(GameObject @object, Transform instatiateTransform, float offsetZ)
    {
    	Vector3 positionOffset = new Vector3(0,0,offsetZ);
        GameObject starObject = Instantiate(@object, instatiateTransform.position + positionOffset, Quaternion.identity) as GameObject;
        starObject.transform.parent = instatiateTransform;
    }
    //panel functions
    
    public virtual void CallButtonsPanel()
    {
        // Unlike the pause panel, this sets canGoMainMenu and shows the next-level panel instead
        // of play.
        canGoMainMenu = true;
        homeButtonPanel.StartTransition("Bring In Forward");
        retryLevelPanel.StartTransition("Bring In Forward");
        nextLevelPanel.StartTransition("Bring In Forward");
    }
    
    public virtual void CallPauseButtonPanel()
    {
        // Shows home, retry and play; SendBackPauseButtonsPanel hides the same three panels.
        homeButtonPanel.StartTransition("Bring In Forward");
        retryLevelPanel.StartTransition("Bring In Forward");
        playPanel.StartTransition("Bring In Forward");
    }
    
    public virtual void SendBackPauseButtonsPanel()
    {
        homeButtonPanel.StartTransition("Bring In Back");
        retryLevelPanel.StartTransition("Bring In Back");
        playPanel.StartTransition("Bring In Back");
    }
    
    public virtual void CallNewRecordPanel()
    {
        // Plays sound 4, then spawns the record panel at its anchor and starts its transition at
        // once.
        StartCoroutine(audioManager.PlaySound(4));
        GameObject newRecordNotificationPanel = Instantiate(newRecordPanel, newRecordPanelPoint.position, Quaternion.identity) as GameObject;
        UIPanel panel = (UIPanel) newRecordNotificationPanel.GetComponent(typeof(UIPanel));
        newRecordNotificationPanel.transform.parent = newRecordPanelPoint;
        panel.StartTransition("Bring In Forward");
    }
    
    //sound setting support
    public virtual void FindAudioSource(){
        // A missing MuteSoundFX key reads as 0, meaning unmuted; when it is muted, no sources are
        // assigned here and the buttons keep their existing click sounds.
        int muteSoundFX = PlayerPrefs.GetInt("MuteSoundFX", 0);
        if(muteSoundFX == 0){
            AudioSource audioSource = null;
            // One shared click source is given to every button below; the child names are
            // case-sensitive, so "homeButton" and "HomeButton" must match their own panels.
            audioSource = (AudioSource) GameObject.Find ("ButtonClickNormal").GetComponent(typeof(AudioSource));
            playButtonGlobal.soundOnClick = audioSource;
            pauseButton.soundToPlay = audioSource;
            ((UIButton) homeRestartPanel.gameObject.transform.Find("HomeButton").GetComponent(typeof(UIButton))).soundOnClick =  audioSource;
            ((UIButton) homeRestartPanel.gameObject.transform.Find("RestartButton").GetComponent(typeof(UIButton))).soundOnClick =  audioSource;
            ((UIButton) nextLevelPanel.gameObject.transform.Find("NextLevelButton").GetComponent(typeof(UIButton))).soundOnClick =  audioSource;
            ((UIButton) homeButtonPanel.gameObject.transform.Find("homeButton").GetComponent(typeof(UIButton))).soundOnClick =  audioSource;
            ((UIButton) playPanel.gameObject.transform.Find("PlayButton").GetComponent(typeof(UIButton))).soundOnClick =  audioSource;
            ((UIButton) retryLevelPanel.gameObject.transform.Find("RetryLevelButton").GetComponent(typeof(UIButton))).soundOnClick =  audioSource;
        }   
    }
}
