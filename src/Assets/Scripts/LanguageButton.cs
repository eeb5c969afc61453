/*
 * In Start, flips the attached toggle button once when the stored language is "TR" and leaves it
 * as it is otherwise.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {

	private UIStateToggleBtn stateTglButton;
	
	void Start ()
	{
		stateTglButton = (UIStateToggleBtn)gameObject.GetComponent( typeof(UIStateToggleBtn) );
		
		if( PlayerPrefs.GetString("Language") == "TR" )
		{
			stateTglButton.ToggleState();
			
		}
	
	}

}
