/*
 * When the player enters this trigger, turns off the runner's ground checking. If the runner is
 * not already dead, it also records the selected death type and posts CharacterFallAndDeath.
 */
using System;
using UnityEngine;

[Serializable]
public class FallTrigger : MonoBehaviour
{
    public DeathType deathTypeSelect;

    RunnerController runnerController;

    public virtual void Start()
    {
        runnerController = (RunnerController)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(RunnerController)));
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            runnerController.groundChecking = false;
            if(!runnerController.isDeath)
            {
                runnerController.deathType = deathTypeSelect;
                NotificationCenter.DefaultCenter().PostNotification(this,"CharacterFallAndDeath");
                // Water deaths also replace the runner's move vector with a straight-down -10 on
                // y.
                if(deathTypeSelect == DeathType.Water)
                    runnerController.moveVector = new Vector3(0,-10,0);
            }
        }
    }

    public virtual void Main()
    {
    }
}
