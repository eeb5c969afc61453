/*
 * Sets up the Chartboost and AdMob SDKs and keeps this object alive across scene loads. For
 * returning players it pre-caches a startup interstitial. A failed Chartboost load is re-cached up
 * to three times, 0.25 s apart, and after that each failure requests an AdMob interstitial
 * instead. The object destroys itself two seconds after the MainMenu scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class Ad_Init : MonoBehaviour
{
	private int forceToCacheCB;	
	
	public Ad_Init(){
		forceToCacheCB = 3;

	}
	
	public void Awake (){
		// Kept alive across loads so the failure handler and its retry coroutines survive the
		// switch to the next scene.
		DontDestroyOnLoad(gameObject);
		Chartboost.CBBinding.init ("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE");
		string[] testDevices = new string[2]{"YOUR_TEST_DEVICE_ID_1","YOUR_TEST_DEVICE_ID_2"};
        AdMobAndroid.setTestDevices(testDevices);
        AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
	}	 
	
	public void  OnEnable (){
		Chartboost.CBManager.didFailToLoadInterstitialEvent += new System.Action<string,Chartboost.CBManager.CBImpressionError>(CB_DidFailToLoadInterstitialEvent);
	}
	 
	public void  OnDisable (){
		Chartboost.CBManager.didFailToLoadInterstitialEvent -= new System.Action<string,Chartboost.CBManager.CBImpressionError>(CB_DidFailToLoadInterstitialEvent);
	}


	public void  OnLevelWasLoaded () {
		// Destroyed two seconds after MainMenu loads, so this failure handler stops running from
		// then on.
		if (Application.loadedLevelName == "MainMenu")	Destroy(gameObject, 2.0f);
	}	

	public void Start () {
		// On the first launch this only sets the flag, so no startup ad is cached. Every later
		// launch caches the StartUp location, which AdManager shows in the main menu.
		if(PlayerPrefs.GetInt("HasPlayedBefore",0) == 1)	Chartboost.CBBinding.cacheInterstitial("StartUp");
		else PlayerPrefs.SetInt("HasPlayedBefore", 1);
	}

	public virtual void  CB_DidFailToLoadInterstitialEvent ( string location , Chartboost.CBManager.CBImpressionError error ){
		// Once the three retries are spent, every further Chartboost failure sends a new AdMob
		// request, with no limit.
		if(forceToCacheCB > 0){
			forceToCacheCB--;
			StartCoroutine(this.ForceToCacheCBInterstitial(location));
			}
		else AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}
	
	public virtual System.Collections.IEnumerator ForceToCacheCBInterstitial(string location){
		yield return new WaitForSeconds(0.25f);
		Chartboost.CBBinding.cacheInterstitial(location);
		}	
}
