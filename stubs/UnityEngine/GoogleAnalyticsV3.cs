// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3, AppViewHitBuilder): no analytics
// service, only the members that analysticManager calls; each logs the screen it is given.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen (string title)
	{
		Debug.Log ("GoogleAnalyticsV3 LogScreen " + title);
	}

	public void LogScreen (AppViewHitBuilder builder)
	{
		LogScreen (builder.screenName);
	}
}

public class AppViewHitBuilder
{
	internal string screenName;

	public AppViewHitBuilder SetScreenName (string screenName)
	{
		this.screenName = screenName;
		return this;
	}
}
