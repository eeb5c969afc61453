/*
 * Survives scene loads, and after each load replaces any object named Chartboost with a new
 * instance of the chartboost prefab given that name.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Chartboost_Spawner : MonoBehaviour
{
	public GameObject chartboost;
		
	public IEnumerator Start(){
		DontDestroyOnLoad(gameObject);
		return UnityRuntimeServices.EmptyEnumerator;
	}	

	public void  OnLevelWasLoaded (){
		CheckChartboostGO(); 
	}
	
	public virtual void  CheckChartboostGO (){
		GameObject tempGO = null ;
		// Find returns one match, so only one existing copy is removed per load.
		if((tempGO = GameObject.Find("Chartboost")) != null )	Destroy(tempGO);			
		GameObject tempChartboostGO = Instantiate(chartboost, Vector3.zero, Quaternion.identity) as GameObject;
		tempChartboostGO.name = "Chartboost";
	}	
}
