/*
 * Fills this object's SpriteText with a credits block in English or Turkish, picked in Awake from
 * the stored Language preference, and swaps the text when a Language_EN or Language_TR
 * notification arrives. Both strings are built once and kept in fields, so the handlers only
 * reassign them.
 */
using UnityEngine;

public class CreditsText_4 : MonoBehaviour {

	private SpriteText spriteText;
	private string textEN;
	private string textTR;
	private bool isLanguageENG = true;
	
	
	void Awake () {
		// Registers for both language notifications; the handlers below have the same names.
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_EN");
		NotificationCenter.DefaultCenter().AddObserver(this, "Language_TR");
		spriteText = (SpriteText)gameObject.GetComponent( typeof(SpriteText));

		// Color values are joined into the string as their text form ahead of each run: white
		// before the labels, yellow (1,1,0) before the names.
		textEN = "\n" +
				"\n"+
				"\n" + Color.white +
				"Special Thanks to" + 
				"\n" +
				"\n" +  Color.white +
				"My Wife   " + new Color( 1,1,0) +
				"Jane DOE"+
				"\n" + Color.white +
				"Character Design Inspirer   " + new Color(1,1,0) +
				"Artie" + "\n" + "\n" + "\n" + "\n" + Color.white +
				"Thanks to" + new Color(1,1,0) +"\n" +"\n" +
				"John ROE" + "\n" +
				"Sam POE" + "\n" + "\n" +
				new Color(1,1,1)+
				"and Thank" + new Color(1,1,0) + " YOU" + new Color(1,1,1) + " For Playing MANUGANU";
		textTR = "\n" +
				"\n"+
				"\n" + Color.white +
				"Özel Teşekkürler" + 
				"\n" +
				"\n" +  Color.white +
				"Eşim   " + new Color( 1,1,0) +
				"Jane DOE"+
				"\n" + Color.white +
				"Karakter Tasarımı İlham Kaynağı   " + new Color(1,1,0) +
				"Artie" + "\n" + "\n" + "\n" + "\n" + Color.white +
				"Teşekkürler" + new Color(1,1,0) +"\n" +"\n" +
				"John ROE" + "\n" +
				"Sam POE" + "\n" + "\n" +
				new Color(1,1,1)+
				"ve MANUGANU'yu oynadığın için" + "\n" +
				new Color(1,1,0)+ "SANA" + new Color(1,1,1) + " Teşekkür ederim";
				
		
		
		// A stored "EN" picks English, any other stored value picks Turkish, and a missing key
		// defaults to English.
		if( PlayerPrefs.HasKey("Language") )
		{
			if( PlayerPrefs.GetString("Language") == "EN" )
			{
				isLanguageENG =true;	
			}
			else
			{
				isLanguageENG =false;
			}
		}
		else
		{
			isLanguageENG =true;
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
