/*
 * Shows "- Level N -" or "- Seviye N -" on this object's SpriteText in Awake, where N is
 * currentLevelIndex from the object tagged gameManager.
 */
using UnityEngine;

public class LevelNameText : MonoBehaviour {

	private SpriteText spriteText;
	private string textEN;
	private string textTR;
	private bool isLanguageENG = true;
	
	private GameManager gameManager;
	
	void Awake () {
		gameManager = (GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent( typeof(GameManager));
		
		int levelNumber = gameManager.currentLevelIndex;
		string levelNumberTX = levelNumber.ToString();
		
		spriteText = (SpriteText)gameObject.GetComponent( typeof(SpriteText));
			
		textEN = "- Level " + levelNumberTX + " -";
		textTR = "- Seviye " + levelNumberTX + " -";

		// A stored "EN" or a missing key gives English and anything else gives Turkish; the text
		// is set only once, because no language notifications are observed here.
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
	


}
