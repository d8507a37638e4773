/*
 * When the component starts, logs the loaded scene's name to Google Analytics as a screen view
 * twice, once through each overload.
 */
using UnityEngine;

public class analysticManager : MonoBehaviour 
{
	public GoogleAnalyticsV3 googleAnalytics;
	public analysticManager()
	{
	}

	void Start () 
	{
		googleAnalytics.LogScreen("com.DrabeRa.Remember Me " + Application.loadedLevelName);
		googleAnalytics.LogScreen(new AppViewHitBuilder ()
		                          .SetScreenName("com.DrabeRa.Remember Me " + Application.loadedLevelName));
	}

	void Update () 
	{
	
	}
}
