/*
 * Writes the game-over heading and the retry question onto two assigned SpriteTexts, in English or
 * Turkish, reading the language once in Awake.
 */
using UnityEngine;

public class GameOverTextChange : MonoBehaviour {

	public SpriteText textPrimary;
	public SpriteText textSecondary;
	
	private string textEnglish = "GAME OVER";
	private string textEngSecond = "Do You Want To Retry?";
	private string textTurkish = "OYUN BİTTİ";
	private string textTurSecond = "Tekrar Denemek İster misin?";
	private string language;
	
	void Awake () {
		
		// A missing key falls back to "EN", and any value other than "EN" selects Turkish.
		language = PlayerPrefs.GetString("Language","EN");
		
		if( language == "EN" )
		{
			textPrimary.Text = textEnglish;
			textSecondary.Text = textEngSecond;
		}
		else
		{
			textPrimary.Text = textTurkish;
			textSecondary.Text = textTurSecond;
		}
			
		
	
	}

}
