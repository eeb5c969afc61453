/*
 * Shows the UI graphics credit in this object's SpriteText, choosing English or Turkish from the
 * stored Language preference in Awake. The Language_EN and Language_TR notifications later swap in
 * the matching prebuilt string.
 */
using UnityEngine;

public class CreditsText_3 : MonoBehaviour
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
		 
		 textEN = "\n" + Color.white+ "UI Graphic Supervisor" + "\n" + new Color(1, 1, 0) + "Selin ORHAN"; 
		 // One leading line break precedes the white role line, and yellow (1,1,0) is inserted
		 // before the name line.
		 textTR = "\n" + Color.white + "Arayüz Tasarımı Grafik Danışmanı" + "\n" + new Color(1, 1, 0) + "Selin ORHAN" ;
		
		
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
