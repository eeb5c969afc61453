/*
 * Sets the sprite text to the closing line in English or Turkish from the saved Language
 * preference: English when the key is missing or holds "EN", Turkish for any other value.
 */
using UnityEngine;

public class TheEndText : MonoBehaviour {
	
	private SpriteText spriteText;
	
	private string textEN;
	private string textTR;
	
	private bool isLanguageENG=true;
	
	public virtual void Awake() {
		spriteText=(SpriteText)gameObject.GetComponent(typeof(SpriteText));
		
		textEN="or a new beginning...";
		textTR="ya da yeni bir başlangıç...";
		
		if(PlayerPrefs.HasKey("Language")){
			isLanguageENG = (PlayerPrefs.GetString("Language") == "EN" ? true:false);			
		}
		else{
			isLanguageENG = true;
		}
		
		if(isLanguageENG == true){
			spriteText.Text=textEN;
		}
		else{
			spriteText.Text=textTR;
		}
	}
}
