public partial class MenuManager
{
	// Back() - one menu step back: levels -> worlds -> main menu -> exit game panel.
	// CloseExitGamePanel() calls it too, after it has sent the exit game panel back.
	public virtual void Back ()
	{
		if(currentStep == 3)
		{
			if(currentWorldLevel == 1)
			{
				world_1_First5_Panel.StartTransition("Dismiss Back");
				world_1_Second5_Panel.StartTransition("Dismiss Back");
			}
			else if(currentWorldLevel == 2)
			{
				world_2_First5_Panel.StartTransition("Dismiss Back");
				world_2_Second5_Panel.StartTransition("Dismiss Back");
			}
			else if(currentWorldLevel == 3)
			{
				world_3_First5_Panel.StartTransition("Dismiss Back");
				world_3_Second5_Panel.StartTransition("Dismiss Back");
			}
			
			totalStarCountPanel.StartTransition("Dismiss Back");
			
			mainMenuCameraPenel.StartTransition("Bring In Forward");
			world_1_Panel.StartTransition("Bring In Forward");
			world_2_Panel.StartTransition("Bring In Forward");
			world_3_Panel.StartTransition("Bring In Forward");
			currentStep --;
		}
		else if(currentStep == 2)
		{
			world_1_Panel.StartTransition("Dismiss Back");
			world_2_Panel.StartTransition("Dismiss Back");
			world_3_Panel.StartTransition("Dismiss Back");
			
			logoPanel.StartTransition("Bring In Forward");
			playButtonPanel.StartTransition("Bring In Forward");
			trEnPanel.StartTransition("Bring In Forward");
			languageButtonState = 1;
			currentStep --;
		}
		else if(currentStep == 1)
		{
			if(exitGamePanelState == 0)
			{
				exitGamePanel.StartTransition("Bring In Forward");
				exitGamePanelState ++;
			}
			else if(exitGamePanelState == 1)
				exitGamePanelState --;
		}
	}
	
	// The play button (PlayButtonMenu): from the main screen to the worlds.
	public virtual void CallWorlds ()
	{
		if(currentStep == 1)
		{
			currentStep ++;
			languageButtonState = 0;
			logoPanel.StartTransition("Dismiss Back");
			playButtonPanel.StartTransition("Dismiss Back");
			trEnPanel.StartTransition("Dismiss Back");
			
			world_1_Panel.StartTransition("Bring In Forward");
			world_2_Panel.StartTransition("Bring In Forward");
			world_3_Panel.StartTransition("Bring In Forward");
		}
	}
	
	// The info button: shows the credits and lets them scroll (Update), or sends them back.
	public virtual void CallCreditsPanel ()
	{
		if(credtsButtonState == 1)
		{
			creditsPanel.StartTransition("Bring In Forward");
			canScroll = true;
			credtsButtonState ++;
		}
		else if(credtsButtonState == 2)
		{
			creditsPanel.StartTransition("Bring In Back");
			canScroll = false;
			credtsButtonState --;
		}
	}
}
