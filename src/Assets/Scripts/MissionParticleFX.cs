/*
 * Shows mission success and failure markers. Awake creates one hidden success icon and one hidden
 * fail icon under MissionPanelAligner, and the public methods move them to a given transform and
 * reveal them, playing a sound when an _AudioManager exists. A success call also spawns a new
 * particle effect each time.
 */
using UnityEngine;

public class MissionParticleFX : MonoBehaviour {

	public GameObject particleFX;
	public GameObject successIcon;
	public GameObject failIcon;
	
	private GameObject particleObj;
	private GameObject successObject;
	private GameObject failObject;
	private AudioManager audioManager;
	
	private Transform missionPanelAligner;
	
	void Awake()
	{
		if(GameObject.Find("_AudioManager"))
			audioManager = (AudioManager)GameObject.Find("_AudioManager").GetComponent( typeof(AudioManager) );
			
		missionPanelAligner = GameObject.Find("MissionPanelAligner").transform;
		// The icons are spawned off-screen at y -1000 and hidden, so later calls only reposition
		// them and show them.
		successObject = Instantiate ( successIcon, new Vector3 ( 0, - 1000, 0), Quaternion.identity) as GameObject;
		successObject.renderer.enabled = false;
		successObject.transform.parent = missionPanelAligner;
		
		failObject = Instantiate ( failIcon, new Vector3 ( 0, - 1000, 0), Quaternion.identity) as GameObject;
		failObject.renderer.enabled = false;
		failObject.transform.parent = missionPanelAligner;
	
	}
	
	public void InstainiateSuccessParticleFX( Transform trans )
	{
		if(audioManager)
			StartCoroutine( audioManager.PlaySound(5));
		particleObj = Instantiate( particleFX, trans.position, Quaternion.identity) as GameObject;
		
		successObject.transform.position = trans.position;
		successObject.renderer.enabled = true;
	}
	

	public void InstantiateFailIcon( Transform trans )
	{
		// Sound 19 plays only while the fail icon is still hidden, so repeat calls while it is
		// showing stay silent.
		if(!failObject.renderer.enabled && audioManager)
			StartCoroutine( audioManager.PlaySound(19));
			
		failObject.transform.position = trans.position;
		failObject.renderer.enabled = true;
	}
	
	public void DeleteSuccessIcon()
	{
		successObject.renderer.enabled = false;
	}
	
}
