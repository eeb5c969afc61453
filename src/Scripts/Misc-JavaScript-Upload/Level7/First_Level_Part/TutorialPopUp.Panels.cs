/*
 * Pauses play for a tutorial step: the tutorial panels come forward, the global panels go back
 * with the pause button moved under the life-icon panel, and time stops.
 */
using System.Collections;
using UnityEngine;

public partial class TutorialPopUp
{
    public virtual void PanelBringInForward()
    {
        tutorialPanel.StartTransition("Bring In Forward");
        semiTransparentBlockPanel.StartTransition("Bring In Forward");
        fadeOutPanel.StartTransition("Bring In Forward");
        if(fingerPanel)
            fingerPanel.StartTransition("Bring In Forward");
        globalPanelLifeIcon.MakeChild(pauseButton.gameObject);
        globalPanelButtons.StartTransition("Dismiss Back");
        globalPanelLifeIcon.StartTransition("Dismiss Back");
        tutorialMode = true;
        // Real time is used because Time.time stops advancing once timeScale is 0.
        popUpTime = Time.realtimeSinceStartup;
        Time.timeScale = 0;
    }

    public virtual IEnumerator ResumeGame()
    {
        return ((ButtonPanelManager)GameObject.FindWithTag("buttonPanelManager").GetComponent(typeof(ButtonPanelManager))).ResumeGame();
    }
}
