/*
 * Holds one integer set in the Inspector and has no behaviour of its own.
 */
using UnityEngine;

public class MissionThresholdValue : MonoBehaviour {

	public int missionThresholdValue;
	
}
