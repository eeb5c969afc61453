/*
 * Shows the sound and music credit in this object's SpriteText, choosing English or Turkish from
 * the stored Language preference in Awake. The Language_EN and Language_TR notifications switch
 * the text later.
 */
using UnityEngine;

public class CreditsText_2 : MonoBehaviour
{
	
	private SpriteText spriteText;
	
	// Language Selection
	string textEN;
	string textTR;
	bool isLanguageENG = true;

	
	public virtual void Awake ()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_EN");
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_TR");
		
		
		spriteText = (SpriteText) this.gameObject.GetComponent("SpriteText");

		// Language Variables here ***
		 
		 textEN = "\n" +"\n"+ "\n" + Color.white+ "Sound and Music Design" + "\n" + new Color(1, 1, 0) + "Kerem TUNA"; 
		 // Three leading line breaks push the role line down, then white is set for the role and
		 // yellow (1,1,0) for the name that follows.
		 textTR = "\n"+ "\n" + "\n" + Color.white + "Ses ve Müzik Tasarımı" + "\n" + new Color(1, 1, 0) + "Kerem TUNA" ;
		
		
		// Language Selection
		if(PlayerPrefs.HasKey("Language")){
			if(PlayerPrefs.GetString("Language") == "EN")
				isLanguageENG = true;
			else
				isLanguageENG = false;
		} else
			isLanguageENG = true;
		
		if(isLanguageENG)	
			spriteText.Text = textEN;
		else
			spriteText.Text = textTR;
	}

		// Language Selection here
	public virtual void Language_TR()
	{
		spriteText.Text = textTR;
	}
	public virtual void Language_EN()
	{
		spriteText.Text = textEN;
	}
}
