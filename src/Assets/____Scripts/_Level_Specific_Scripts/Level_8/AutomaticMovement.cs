/*
 * A trigger volume that acts on the object tagged Player only while that player's
 * rotationDirection equals currentDirection. Depending on movement, it starts a jump with this
 * trigger's jumpSpeed, sets only the jump flag, stops the runner or flips its direction. The Idle
 * case counts entries and plays a timed stop-and-dance sequence instead.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AutomaticMovement : MonoBehaviour
{
	public Movement movement;

	public int currentDirection;

	public float jumpSpeed;

	private RunnerController_TheEnd runnerController;

	private int reverseCount;

	public virtual void Awake()
	{
		runnerController = (RunnerController_TheEnd)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(RunnerController_TheEnd));
	}

	/// <summary>
	/// The handler returns IEnumerator, so Unity runs it as a coroutine and the Idle branch can
	/// wait between steps.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			if (movement == Movement.Jump && currentDirection == runnerController.rotationDirection)
			{
				runnerController.jumpSpeed = jumpSpeed;
				runnerController.positive_y = true;
			}
			else if (movement == Movement.DoubleJump && currentDirection == runnerController.rotationDirection)
			{
				runnerController.positive_y = true;
			}
			else if (movement == Movement.Stop && currentDirection == runnerController.rotationDirection)
			{
				runnerController.stopping = true;
			}
			else if (movement == Movement.Reverse && currentDirection == runnerController.rotationDirection)
			{
				runnerController.rotationDirection *= -1;
			}
			else if (movement == Movement.Idle && currentDirection == runnerController.rotationDirection)
			{
				// The sequence runs on the second matching entry, not the first. The runner stops,
				// dances after 1 s, returns to Default 3 s later and moves again. The counter then
				// resets, so the next sequence also needs two entries.
				reverseCount++;
				if (reverseCount > 1)
				{
					runnerController.stopping = true;
					yield return new WaitForSeconds(1f);
					runnerController.ActionMode(ActionState.FinishLevelDance);
					yield return new WaitForSeconds(3f);
					runnerController.ActionMode(ActionState.Default);
					runnerController.stopping = false;
					reverseCount = 0;
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
