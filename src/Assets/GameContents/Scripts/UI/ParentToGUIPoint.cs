/*
 * Reparents this object on wake under the scene object whose name is held in transformName.
 */
using UnityEngine;

public class ParentToGUIPoint : MonoBehaviour {
	
	public string transformName;
	private Transform parentTransform;
	
	public virtual void Awake () {
		parentTransform = GameObject.Find(transformName).transform;
		transform.parent = parentTransform;
	}
	
}
