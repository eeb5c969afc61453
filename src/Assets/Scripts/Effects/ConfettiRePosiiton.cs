/*
 * Places confetti particle effects at the level's end and fires them around the player once the
 * run stops. Start moves this holder to the object named EndOfLevel, spawns one confettiParticle
 * instance under each child transform and stores each instance's ParticleSystem in
 * confettiParticleSystem by child order. On the EndOfLevel notification, the coroutine waits until
 * the runner's horizontal movement is no longer positive. It then moves the holder, and with it
 * every parented instance, to the player and plays each stored system.
 */
using UnityEngine;
using System.Collections;

public class ConfettiRePosiiton : MonoBehaviour
{
	// Internal Variables
	public GameObject confettiParticle;
    private Transform player;
    private CharacterController characterController;
    private RunnerController runnerController;

	private Transform confettiFXTransform;
	private GameObject confettiFX;
	private Transform endOfLeveltrigger;

	public ParticleSystem[] confettiParticleSystem;
	
	public virtual void Awake()
	{
        // Registering in Awake puts the observer in place before any Start runs.
        NotificationCenter.DefaultCenter().AddObserver(this,"EndOfLevel");
    }
	
	public virtual void Start()
	{
        player              = GameObject.FindGameObjectWithTag("Player").transform;
        characterController = (CharacterController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterController));
        runnerController    = (RunnerController) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(RunnerController));
        confettiFXTransform = transform;
        endOfLeveltrigger   = GameObject.Find("EndOfLevel").transform;

        confettiFXTransform.position = endOfLeveltrigger.position;


        int i = 0;
        foreach (Transform childTransform in confettiFXTransform){
            GameObject confettiInstance = Instantiate(confettiParticle, childTransform.position, childTransform.rotation) as GameObject; 

            // Slot i matches the i-th child, so the inspector-set array needs at least as many
            // entries as this holder has children.
            confettiParticleSystem[i] = (ParticleSystem) confettiInstance.GetComponent(typeof(ParticleSystem));

            confettiInstance.transform.parent = childTransform;

            i++;
        }

	}
	
	public virtual IEnumerator EndOfLevel()
	{
        while (runnerController.moveVector.x > 0) { // Wait for player to stop
           yield return null;
        }

        confettiFXTransform.position = player.position;

        for (int i = 0; i < confettiParticleSystem.Length; i++)
            confettiParticleSystem[i].Play();


	}
	
}
