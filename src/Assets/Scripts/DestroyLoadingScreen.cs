/*
 * Removes this object 1.5 seconds after the MainMenu scene is active, checking both at Start and
 * each time a level finishes loading.
 */
using UnityEngine;
using System.Collections;

public class DestroyLoadingScreen : MonoBehaviour
{

	void Start ()
	{
		if( Application.loadedLevelName == "MainMenu" )
		{
			StartCoroutine( Destroy() );
		}
	}
	
	void OnLevelWasLoaded( int level )
    {
        if( Application.loadedLevelName == "MainMenu" )
		{
			StartCoroutine( Destroy() );
		}
    }
	
	IEnumerator Destroy()
	{
		yield return new WaitForSeconds(1.5f);
		// The argument makes this call Unity's Object.Destroy, not a recursive call into this
		// coroutine.
		Destroy(gameObject);
	}
	

}
