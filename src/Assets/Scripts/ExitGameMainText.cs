/*
 * Shows the quit-confirmation prompt on this object's SpriteText in English or Turkish, chosen in
 * Awake from the Language preference and switched when Language_EN or Language_TR is posted.
 */
using UnityEngine;

public class ExitGameMainText : MonoBehaviour {

	private SpriteText spriteText;
	private string textEN;
	private string textTR;
	private bool isLanguageENG = true;
		
	
	void Awake () {
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_EN");
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_TR");
		spriteText = (SpriteText)gameObject.GetComponent( typeof(SpriteText));
	
		textEN = "Do You Want To" + "\n" + "Quit The Game?";
		textTR = "Oyundan Çıkmak" + "\n" + "İstiyor musun?";
		
			
		// A stored "EN" or a missing key gives English; any other stored value gives Turkish.
		if( PlayerPrefs.HasKey("Language") )
		{
			if( PlayerPrefs.GetString("Language") == "EN" )
			{
				isLanguageENG = true;	
			}
			else
			{
				isLanguageENG = false;
			}
		}
		else
		{
			isLanguageENG = true;
		}
		
		if( !isLanguageENG )
			spriteText.Text = textTR;
		else
			spriteText.Text = textEN;
		
	}
	
	void Language_TR()
	{
		spriteText.Text = textTR;
	}
		
	void Language_EN()
	{
		spriteText.Text = textEN;
	}
}
