/*
 * Runs a timed mission against a 300-second budget. After the start notification, each frame shows
 * the elapsed time as mm:ss on the sprite text. Once elapsed time passes 300 minus the threshold,
 * the clock stops and the fail icon is spawned. At end of level, the elapsed and remaining times
 * are stored on the game manager, and the success effect shows if the remaining time exceeds the
 * threshold. The threshold comes from a component on the parent object, read in Start.
 */
using UnityEngine;

public class Mission_0_Manager : MonoBehaviour {
	
	public SpriteText spriteText;

	public Transform particlePoint;
	
	
	/// <summary>
	/// Keeps its last value after the clock stops, because the fail check and EndOfLevel keep
	/// reading it.
	/// </summary>
	private float elapsedTimeSeconds;
	
	private int roundedSeconds;
	private int txtSeconds;
	private int txtMinutes;
	
	private float levelStartTime;
	
	private bool levelHasStarted;
	
	private GameManager gameManager;
	
	private MissionParticleFX missionParticleFX;
	private MissionThresholdValue missionThresholdValue;
	
	
	private bool hasFxInstantiated;
	
	public virtual void Awake(){
		NotificationCenter.DefaultCenter().AddObserver(this, "LevelHasStarted");
		NotificationCenter.DefaultCenter().AddObserver(this, "EndOfLevel");
		
		gameManager=(GameManager)GameObject.FindGameObjectWithTag("gameManager").GetComponent(typeof(GameManager));
		
		missionParticleFX=(MissionParticleFX)gameObject.GetComponent(typeof(MissionParticleFX));
	}
	
	public virtual void Start(){
		missionThresholdValue=(MissionThresholdValue)gameObject.transform.parent.gameObject.GetComponent(typeof(MissionThresholdValue));
	}

	public virtual void Update () {
		if(levelHasStarted == true){
			elapsedTimeSeconds = Time.time - levelStartTime;
			
			// Ceiling minus one: 61.2 s becomes 62 - 1 = 61, shown as 01:01 (61 / 60 = 1 minute,
			// 61 % 60 = 1 second).
			roundedSeconds=Mathf.CeilToInt(elapsedTimeSeconds) -1;
			txtSeconds=roundedSeconds%60;
			txtMinutes=roundedSeconds/60;
			
			spriteText.Text=string.Format("{0:00}:{1:00}",txtMinutes,txtSeconds);
		}
		
		// With a threshold of 60 this trips once elapsed time passes 240 s. Clearing
		// levelHasStarted freezes the clock, so the condition stays true, and hasFxInstantiated
		// keeps the fail icon from spawning again.
		if(300 - missionThresholdValue.missionThresholdValue < elapsedTimeSeconds){
			
			levelHasStarted = false;
			
			if(hasFxInstantiated == false){
				hasFxInstantiated = true;
				InstantiateFX();
			}
		}
	}
		
	public virtual void LevelHasStarted () {
		levelHasStarted = true;
		levelStartTime = Time.time;
	}
	
	public virtual void EndOfLevel () {
		levelHasStarted = false;
		
		gameManager.timeSinceLevelStart = elapsedTimeSeconds;
		// Example: 200 s elapsed leaves 100, so success shows only for a threshold below 100.
		gameManager.timeSinceLevelStartRewind =  300 - elapsedTimeSeconds;
		if( missionThresholdValue.missionThresholdValue < gameManager.timeSinceLevelStartRewind){
			missionParticleFX.InstainiateSuccessParticleFX(particlePoint);
		}
	}
	
	public virtual void InstantiateFX () {
		missionParticleFX.InstantiateFailIcon(particlePoint);
	}
	
}
