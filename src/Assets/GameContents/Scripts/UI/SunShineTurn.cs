/*
 * Turns this object 15 degrees per second about its local forward axis, in the negative direction,
 * scaled by frame time.
 */
using UnityEngine;

public class SunShineTurn : MonoBehaviour {
	
	private Transform sunShineTrans;
	
	public virtual void Awake() {
		sunShineTrans=transform;
	}
	
	public virtual void Update () {
		sunShineTrans.Rotate((-1f)*Vector3.forward * Time.deltaTime*15);
	}
}
