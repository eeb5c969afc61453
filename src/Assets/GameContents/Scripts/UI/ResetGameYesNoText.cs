/*
 * Translates an existing YES/NO label in place instead of holding both strings. Awake converts it
 * to Turkish when the saved language is not "EN", and the language notifications swap between the
 * four known words.
 */
using UnityEngine;

public class ResetGameYesNoText : MonoBehaviour {
	
	private SpriteText spriteText;
	
	private bool isLanguageENG=true;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_EN");
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_TR");
		
		spriteText=(SpriteText)gameObject.GetComponent(typeof(SpriteText));
		
		if(PlayerPrefs.HasKey("Language")){
			isLanguageENG = (PlayerPrefs.GetString("Language") == "EN" ? true:false);			
		}
		else{
			isLanguageENG = true;
		}
		
		if(isLanguageENG == false){
			// Matching is exact and case-sensitive: a label such as "Yes", or any other text, is
			// left unchanged.
			if(spriteText.Text == "YES"){
				spriteText.Text="EVET";
			}
			else if(spriteText.Text == "NO"){
				spriteText.Text="HAYIR";
			}
		}
	}
	
	public virtual void Language_TR () {
		if(spriteText.Text == "YES"){
			spriteText.Text="EVET";
		}
		else if(spriteText.Text == "NO"){
			spriteText.Text="HAYIR";
		}
	}
	
	public virtual void Language_EN () {
		// Only Turkish words are mapped back, so calling this on an English label does nothing.
		if(spriteText.Text == "EVET"){
			spriteText.Text="YES";
		}
		else if(spriteText.Text == "HAYIR"){
			spriteText.Text="NO";
		}
	}
}
