/*
 * Sets this object's SpriteText to a credit listing design, programming, modelling and graphics
 * roles, in English or Turkish. Both versions are built in Awake, and the one shown is chosen from
 * the stored Language preference, with English as the default. The Language_EN and Language_TR
 * notifications swap between the two strings at any time after that.
 */
using UnityEngine;

public class CreditsText_1 : MonoBehaviour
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
		 
		 textEN = "Game Design & Programming" + "\n" + "3D Models & Animations"+ "\n" + "Character Design" + "\n" + "2D Graphics and Illustrations" + "\n" + new Color(1, 1, 0) + "Deniz KAPLAN" ;
		 textTR = "Oyun Tasarımı ve Programlama"+ "\n" +"3B Modelleme ve Animasyonlar" + "\n" + "Karakter Tasarımı" + "\n"+ "2B Grafik ve İlustrasyonlar" + "\n" + new Color(1, 1, 0) + "Deniz KAPLAN";
		
		
		// Language Selection
		if(PlayerPrefs.HasKey("Language")){
			// Any stored value other than exactly EN selects Turkish; when no key is stored,
			// English is used.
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
