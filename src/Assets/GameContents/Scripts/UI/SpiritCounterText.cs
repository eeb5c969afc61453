/*
 * Shows the game manager's spirit count at the GUI camera's top-left corner. It refreshes the
 * count after either death notification, reading it again one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpiritCounterText : MonoBehaviour {
	
	private Transform goTransform;
	
	private GameManager gameManager;
	
	private Camera guiCam;
	
	private float safeZPosition=20f;
	
	private int lives;
	 
	
	private SpriteText spriteText;
	
	public virtual void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterIsDeath");
		NotificationCenter.DefaultCenter().AddObserver(this, "CharacterFallAndDeath");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		
		goTransform = gameObject.transform;
		guiCam = (Camera)GameObject.FindGameObjectWithTag("guiCam").GetComponent(typeof(Camera));
		
		spriteText=(SpriteText)gameObject.GetComponent(typeof(SpriteText));
		
	}
	
	public virtual void Start () {
		lives = gameManager.spiritCount;
		spriteText.Text = lives.ToString();
		
		// z is distance from the camera, so the counter sits 20 units in front of the GUI camera
		// at the screen's top-left corner.
		Vector3 pos = guiCam.ScreenToWorldPoint(new Vector3(0,Screen.height,safeZPosition)); 
		goTransform.position = pos; 
	}
	
	public virtual IEnumerator  CharacterIsDeath () {
		// Waits one frame, so the count shown is the one present a frame after the notification
		// rather than at the moment it was sent.
		yield return null;
		lives = gameManager.spiritCount;
		spriteText.Text = lives.ToString();
	}
	
	public virtual void CharacterFallAndDeath () {
		// Calling the iterator method alone would not run its body, so StartCoroutine is needed to
		// get the same delayed refresh for falls.
		StartCoroutine(CharacterIsDeath());
	}
}
