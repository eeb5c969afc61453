/*
 * Listens for the character's two death notifications and, after one frame, starts the life-icon
 * panel's "Bring In Back" transition if spiritCount has dropped below disappearThreshold.
 */
using UnityEngine;
using System.Collections;

public class LifeIconPanelDisappear : MonoBehaviour {

	private GameManager gameManager;
	public int disappearThreshold;
	private UIPanel lifeIconPanel;
	
	void Awake () {
		
		NotificationCenter.DefaultCenter().AddObserver( this, "CharacterIsDeath");
		NotificationCenter.DefaultCenter().AddObserver( this, "CharacterFallAndDeath");
		gameManager = (GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent( typeof(GameManager));
		lifeIconPanel = (UIPanel)gameObject.GetComponent(typeof(UIPanel));
	}
	
	IEnumerator CharacterIsDeath()
	{
		yield return null;
		
		// For example, with a threshold of 3, a spiritCount of 2 starts the transition and a
		// spiritCount of 3 does not.
		if( disappearThreshold > gameManager.spiritCount )
			lifeIconPanel.StartTransition("Bring In Back");
		

	}
	
	void CharacterFallAndDeath()
	{
		StartCoroutine( CharacterIsDeath() );
	}
	

	

}
