/*
 * Sets this object's sprite text to a two-line "new record" label: English when the saved Language
 * preference is "EN" (the default when none is saved), Turkish otherwise.
 */
using UnityEngine;

public class NewScoreTextChange : MonoBehaviour {
	
	private SpriteText spriteText;
	
	private string language;
	
	public virtual void Awake () {
		spriteText=(SpriteText)gameObject.GetComponent(typeof(SpriteText));
		
		string textEN="New"+"\n"+"Record";
		string textTR="Yeni"+"\n"+"Rekor";
		
		language = PlayerPrefs.GetString("Language","EN");
		
		if(language == "EN"){
			spriteText.Text=textEN;
		} else{
			spriteText.Text=textTR;
		}
	}
}
