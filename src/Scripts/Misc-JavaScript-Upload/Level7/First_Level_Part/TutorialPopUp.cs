/*
 * Shows a tutorial pop-up the first time the player enters this trigger and hides it again on a
 * click or Escape. The pop-up does not open once a restart or a return to the main menu has been
 * announced. Entering posts TutorialEnabled, spawns a particle effect at the question mark and
 * brings the panel forward, while dismissal moves the panels back and starts ResumeGame. Awake
 * caches the UI panels, the pause button, the tutorial text and the GUI camera by scene name or
 * tag.
 */
using System;
using UnityEngine;

[Serializable]
public partial class TutorialPopUp : MonoBehaviour
{
    public GameObject questionMarkMesh;

    public GameObject paticleFX;

    public String tutorialPanelName;

    public String tutorialTextName;

    UIPanel tutorialPanel;

    UIPanel semiTransparentBlockPanel;

    UIPanel fadeOutPanel;

    UIPanel globalPanelButtons;

    UIPanel globalPanelLifeIcon;

    UIPanel fingerPanel;

    UIStateToggleBtn pauseButton;

    Transform tutorialText;

    GameObject fingerPanelGO;

    Camera guiCam;

    bool tutorialMode;

    float popUpTime;

    /// <summary>
    /// Set on first entry so that later entries are ignored.
    /// </summary>
    bool hasTouched;

    /// <summary>
    /// Set by RestartLevel or LoadMainMenu so the trigger no longer opens the pop-up.
    /// </summary>
    bool levelRestarting;

    public TutorialPopUp()
    {
        tutorialTextName = "TutorialText";
    }

    public virtual void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this,"RestartLevel");
        NotificationCenter.DefaultCenter().AddObserver(this,"LoadMainMenu");
        tutorialPanel = (UIPanel)(GameObject.Find(tutorialPanelName).GetComponent(typeof(UIPanel)));
        semiTransparentBlockPanel = (UIPanel)(GameObject.Find("SemiTransparentBlockPanel").GetComponent(typeof(UIPanel)));
        fadeOutPanel = (UIPanel)(GameObject.Find("FadeOutPanel").GetComponent(typeof(UIPanel)));
        globalPanelButtons = (UIPanel)(GameObject.Find("GlobalPanel_Buttons").GetComponent(typeof(UIPanel)));
        globalPanelLifeIcon = (UIPanel)(GameObject.Find("GlobalPanel_LifeIcon").GetComponent(typeof(UIPanel)));
        fingerPanelGO = GameObject.Find("FingerPanel");
        // The finger panel is optional; without it, fingerPanel stays null.
        if(fingerPanelGO)
            fingerPanel = (UIPanel)(fingerPanelGO.GetComponent(typeof(UIPanel)));
        pauseButton = (UIStateToggleBtn)(GameObject.Find("PauseButton").GetComponent(typeof(UIStateToggleBtn)));
        tutorialText = GameObject.Find(tutorialTextName).transform;
        guiCam = GameObject.FindWithTag("guiCam").camera;
        hasTouched = false;
    }

    public virtual void Update()
    {
        if(tutorialMode)
            if(Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Escape))
                if(!(Time.realtimeSinceStartup <= popUpTime + 0.5f))
                {
                     tutorialMode = false;
                    PanelBringInBack();
                }
    }

    public virtual void PanelBringInBack()
    {
        // The text is reparented to the tutorial panel so it moves with that panel's transition.
        tutorialText.parent = tutorialPanel.gameObject.transform;
        tutorialPanel.StartTransition("Bring In Back");
        semiTransparentBlockPanel.StartTransition("Dismiss Back");
        fadeOutPanel.StartTransition("Dismiss Back");
        globalPanelButtons.StartTransition("Bring In Forward");
        globalPanelLifeIcon.StartTransition("Bring In Forward");
        // The pause button is detached from the life icon panel before the game resumes.
        globalPanelLifeIcon.RemoveChild(pauseButton.gameObject);
        StartCoroutine_Auto(ResumeGame());
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && !hasTouched && !levelRestarting)
        {
            hasTouched = true;
            NotificationCenter.DefaultCenter().PostNotification(this,"TutorialEnabled");
            Instantiate(paticleFX,questionMarkMesh.transform.position,Quaternion.identity);
            PanelBringInForward();
        }
    }

    public virtual void RestartLevel()
    {
        levelRestarting = true;
    }

    public virtual void LoadMainMenu()
    {
        levelRestarting = true;
    }

    public virtual void Main()
    {
    }
}
