/*
 * Shows interstitial ads at scene changes and when the player quits. It uses a cached Chartboost
 * ad first and falls back to a ready AdMob ad. Awake registers for four notifications, and each
 * handler waits briefly and then calls ShowAd with a location name. A failed Chartboost load is
 * re-cached up to three times, and after that AdMob requests are made up to three times. Both
 * failure handlers share the two counters. While quitGame is set, closing either ad, or finding no
 * ad at all, posts CloseApp, so the app closes only once the ad is gone.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Remaining Chartboost re-cache attempts. It starts at 3 and only goes down, so once three
	/// failures have used it up, every later Chartboost failure takes the AdMob branch.
	/// </summary>
	private int forceToCacheCB;
	/// <summary>
	/// Remaining AdMob requests. It is spent only after forceToCacheCB reaches 0.
	/// </summary>
	private int forceToCacheAdMob;
	/// <summary>
	/// Only QuitGame sets this, and nothing here clears it. While it is set, both dismiss handlers
	/// and the no-ad branch of ShowAd post CloseApp.
	/// </summary>
	private bool quitGame;

	public AdManager(){
		forceToCacheCB = 3;
		forceToCacheAdMob = 3;
	}	
	
	public void  Awake (){
		// Each observer name matches a method of this class: RestartLevel, LoadMainMenu,
		// LoadNextLevel and QuitGame.
		NotificationCenter.DefaultCenter().AddObserver(this, "RestartLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadMainMenu");
		NotificationCenter.DefaultCenter().AddObserver(this, "LoadNextLevel");
		NotificationCenter.DefaultCenter().AddObserver(this, "QuitGame");
	}
	
	public void  OnEnable (){
		Chartboost.CBManager.didFailToLoadInterstitialEvent += new System.Action<string,Chartboost.CBManager.CBImpressionError>(CB_DidFailToLoadInterstitialEvent);
		Chartboost.CBManager.didDismissInterstitialEvent += new System.Action<string>(CB_DidDismissInterstitialEvent);	
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += new System.Action<string>(ADMOB_InterstitialFailedToReceiveAdEvent);
		AdMobAndroidManager.interstitialDismissingScreenEvent += new System.Action(ADMOB_InterstitialDismissingScreenEvent);
	}
	
	/// <summary>
	/// Removes the same four handlers, so a disabled manager no longer receives the ad events.
	/// </summary>
	public void  OnDisable (){
		Chartboost.CBManager.didFailToLoadInterstitialEvent -= new System.Action<string,Chartboost.CBManager.CBImpressionError>(CB_DidFailToLoadInterstitialEvent);
		Chartboost.CBManager.didDismissInterstitialEvent -= new System.Action<string>(CB_DidDismissInterstitialEvent);	
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= new System.Action<string>(ADMOB_InterstitialFailedToReceiveAdEvent);
		AdMobAndroidManager.interstitialDismissingScreenEvent -= new System.Action(ADMOB_InterstitialDismissingScreenEvent);
	}
	
	/// <summary>
	/// The scene is identified by which manager object exists. In-game scenes pre-cache the InGame
	/// location. The main menu schedules the startup ad and pre-caches QuitGame, so an ad can be
	/// ready when the player quits.
	/// </summary>
	public void  Start (){
		if(GameObject.Find("_GameManager"))	Chartboost.CBBinding.cacheInterstitial("InGame");
		else if(GameObject.Find("_GameManager_MainMenu")){
			StartCoroutine(ShowStartUpInterstitial());
			Chartboost.CBBinding.cacheInterstitial("QuitGame");
			}
	}	
	
	public virtual IEnumerator RestartLevel (){
		yield return new WaitForSeconds(0.4f);
		ShowAd("InGame");
	}

	public virtual IEnumerator LoadMainMenu () {
		yield return new WaitForSeconds(0.4f);
		ShowAd("InGame");
	}	

	public virtual IEnumerator LoadNextLevel () {
		// The level-name test runs before the delay, against the scene loaded at that moment. No
		// ad is shown while that scene is MainMenu.
		if(Application.loadedLevelName != "MainMenu"){
			yield return new WaitForSeconds(0.4f);
			ShowAd("InGame");
			}
	}	
	
	public virtual void  QuitGame (){
		quitGame = true;
		ShowAd("QuitGame");
	}
		
	/// <summary>
	/// Example: three failures take forceToCacheCB from 3 down to 0, and each one schedules a
	/// re-cache 0.5 s later. The fourth failure starts AdMob requests, which stop once
	/// forceToCacheAdMob also reaches 0.
	/// </summary>
	public virtual void  CB_DidFailToLoadInterstitialEvent ( string location , Chartboost.CBManager.CBImpressionError error ){
		if(forceToCacheCB > 0){
			forceToCacheCB--;
			StartCoroutine(this.ForceToCacheCBInterstitial(location));
			}
		else if((forceToCacheCB <= 0) && (forceToCacheAdMob > 0)){	// No CB ad available, try to cache an AdMob ad
			forceToCacheAdMob--;
			StartCoroutine(this.ForceToCacheAdMobInterstitial());
			}
	}
	
	// Should only on attach on quitGame-popup
	public virtual void  CB_DidDismissInterstitialEvent ( string location ){
		if(quitGame)SendQuitGameNotification();	// Close App after ad popup was closed
	}

	/// <summary>
	/// AdMob is retried only after the Chartboost attempts are used up. An AdMob failure before
	/// that point is not retried.
	/// </summary>
	public virtual void  ADMOB_InterstitialFailedToReceiveAdEvent ( string error ){
		if((forceToCacheCB <= 0) && (forceToCacheAdMob > 0)){	// No CB ad available, try to cache an AdMob ad
			forceToCacheAdMob--;
			StartCoroutine(this.ForceToCacheAdMobInterstitial());
			}
		}

	public virtual void  ADMOB_InterstitialDismissingScreenEvent (){
		if(quitGame)SendQuitGameNotification();	// Close App after ad popup was closed
	}

	/// <summary>
	/// Tries a Chartboost ad cached for this location, then any ready AdMob interstitial. If
	/// neither exists and the player is quitting, CloseApp is posted at once, because no dismiss
	/// event will follow.
	/// </summary>
	public virtual void  ShowAd ( string location ){
		if(Chartboost.CBBinding.hasCachedInterstitial(location))Chartboost.CBBinding.showInterstitial(location);
		else if(AdMobAndroid.isInterstitalReady())AdMobAndroid.displayInterstital();
		else if(quitGame)SendQuitGameNotification();	// No ad available, close App
	}	

	/// <summary>
	/// Waits one second so the StartUp cache requested by Ad_Init.Start has time to finish. If it
	/// has not finished, nothing is shown.
	/// </summary>
	public virtual IEnumerator ShowStartUpInterstitial () {
		yield return new WaitForSeconds(1.0f);
		if(Chartboost.CBBinding.hasCachedInterstitial("StartUp"))ShowAd("StartUp");
	}

	public virtual IEnumerator ForceToCacheCBInterstitial(string location){
		yield return new WaitForSeconds(0.5f);
		Chartboost.CBBinding.cacheInterstitial(location);
		}
	
	public virtual IEnumerator ForceToCacheAdMobInterstitial () {
		yield return new WaitForSeconds(0.5f);
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}	
	
	public virtual void  SendQuitGameNotification (){
		NotificationCenter.DefaultCenter().PostNotification(this, "CloseApp");	// Close App after ad popup was closed		
	}
}
