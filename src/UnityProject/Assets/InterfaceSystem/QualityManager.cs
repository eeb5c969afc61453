/// <summary>
/// Sets the quality level from screen width in Awake: level 2 below 800 pixels, level 1 from 800 to
/// 1199, and level 0 from 1200 up.
/// </summary>
[System.Serializable]
public class QualityManager : UnityEngine.MonoBehaviour
{
	//Sets Quality Settings
	public virtual void Awake ()
	{
		int screenWidth = UnityEngine.Screen.width;
		
		if(screenWidth < 800)
			UnityEngine.QualitySettings.SetQualityLevel(2, false);
		else if(screenWidth >= 800 && screenWidth < 1200)
			UnityEngine.QualitySettings.SetQualityLevel(1, false);
		else if(screenWidth >= 1200)
			UnityEngine.QualitySettings.SetQualityLevel(0, false);
	}
	
	public virtual void Main ()
	{
		
	}
}
