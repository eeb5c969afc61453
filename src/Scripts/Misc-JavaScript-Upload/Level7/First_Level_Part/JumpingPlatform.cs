/*
 * Launches the player when it enters this trigger and is not already platform jumping. The runner
 * is snapped to the platform's x and y, its direction is optionally flipped, and it is given this
 * platform's jump speeds, while the mushroom animation and sound 16 play.
 */
using System;
using UnityEngine;

[Serializable]
public class JumpingPlatform : MonoBehaviour
{
    public float xForce;

    public float yForce;

    public bool reverseDirection;

    public GameObject mushroomMesh;

    RunnerController runnerController;

    AudioManager audioManager;

    public virtual void Start()
    {
        runnerController = (RunnerController)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(RunnerController)));
        audioManager = (AudioManager)(GameObject.Find("_AudioManager").GetComponent(typeof(AudioManager)));
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            // Both flags must be clear, so a runner that is still mid-jump cannot be relaunched.
            if(!runnerController.isPlatformJumping && !runnerController.isStillPlatformJumping)
            {
                // The runner's z position is left unchanged.
                float tempX = transform.position.x;
                Vector3 tempPosX = runnerController.transform.position;
                runnerController.transform.position = tempPosX = new Vector3(tempX,tempPosX.y,tempPosX.z);
                float tempY = transform.position.y;
                Vector3 tempPosY = runnerController.transform.position;
                runnerController.transform.position = tempPosY = new Vector3(tempPosY.x,tempY,tempPosY.z);
                if(reverseDirection)
                    runnerController.rotationDirection = runnerController.rotationDirection * -1;
                runnerController.platformJump_XSpeed = xForce;
                runnerController.platformJump_YSpeed = yForce;
                mushroomMesh.animation.Play();
                StartCoroutine(audioManager.PlaySound(16));
            }
        }
    }

    public virtual void Main()
    {
    }
}
