/*
 * Sets this object's SpriteText once in Awake to a single yellow line, pushed down by three
 * leading newlines.
 */
using UnityEngine;

public class CreditsText_5 : MonoBehaviour {

	private SpriteText spriteText;
	
	void Awake () {
		
		spriteText = (SpriteText)gameObject.GetComponent( typeof(SpriteText));
		
		string myText = "\n" + "\n" + "\n" + 
				new Color(1,1,0) + "game.studio.example";
				
	
					
		spriteText.Text = myText;
		

	}

}
