/*
 * Sets the sprite text to the inspector-supplied English tutorial string with an "Action : "
 * prefix, or the Turkish string with its Turkish prefix. The choice follows the saved Language
 * preference: English if unset, Turkish for any value but "EN".
 */
using UnityEngine;
using System;

public class TutorialText : MonoBehaviour {
	
	public string textEN;
	public string textTR;
	
	private SpriteText spriteText;
	
	private bool isLanguageENG=true;
	
	public virtual void Awake() {
		spriteText=(SpriteText)gameObject.GetComponent(typeof(SpriteText));
		
		if(PlayerPrefs.HasKey("Language")){
			isLanguageENG = (PlayerPrefs.GetString("Language") == "EN" ? true:false);			
		}
		else{
			isLanguageENG = true;
		}
		
		String textEN2="Action : "+textEN;
		String textTR2="Hareket : "+textTR;
		
		if(isLanguageENG == true){
			spriteText.Text=textEN2;
		}
		else{
			spriteText.Text=textTR2;
		}
	}
}
