/*
 * Shows the two-line reset-game question in English or Turkish. Awake chooses from the saved
 * Language preference, and the language notifications switch it later. English is used when no
 * Language key is saved; any saved value other than "EN" gives Turkish.
 */
using UnityEngine;

public class ResetGameMainText : MonoBehaviour {
	
	private SpriteText spriteText;
	
	private string textEN="Do You Want To"+"\n"+"Reset Your Game?";
	private string textTR="Oyunu Sıfırlamak"+"\n"+"İstiyor musun?";
	
	private bool isLanguageENG=true;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_EN");
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_TR");
		
		spriteText=(SpriteText)gameObject.GetComponent(typeof(SpriteText));
		
		if(PlayerPrefs.HasKey("Language")){
			// Exact comparison, so a saved "en" or any other string selects Turkish.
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
	
	public virtual void Language_TR () {
		spriteText.Text=textTR;
	}
	
	public virtual void Language_EN () {
		spriteText.Text=textEN;
	}
}
