/*
 * Fills this object's SpriteText with the first block of credits, in English or Turkish. Awake
 * builds both strings, then picks English unless a stored Language preference exists and differs
 * from EN. Afterwards the Language_EN and Language_TR notifications switch the displayed text.
 */
using UnityEngine;

public class CreditsText_0 : MonoBehaviour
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
		 string version = "1.0.6";
		 
		 // Color values are concatenated as text inside the strings: yellow (1,1,0) goes before
		 // the name line and white after it, so the text component receives their string forms
		 // inline.
		 textEN = "MANUGANU  " + version +"\n"+ "2013"+ "\n" + new Color(1, 1, 0) +"Deniz KAPLAN" + "\n" + Color.white +"All Rights Reserved" + "\n" +"\n"+"\n";
		 textTR = "MANUGANU  "+ version +"\n" + "2013" +"\n" + new Color(1, 1, 0) + "Deniz KAPLAN" + "\n" + Color.white+ "Tüm Hakları Saklıdır" +"\n"+"\n"+"\n";
		
		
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
