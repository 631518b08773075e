// Stand-in for the Google Analytics plug-in: it prints the screens it is asked to log.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(AppViewHitBuilder builder)
	{
		Debug.Log("[Analytics] screen " + builder.ScreenName);
	}
}

public class AppViewHitBuilder
{
	internal string ScreenName;

	public AppViewHitBuilder SetScreenName(string screenName)
	{
		ScreenName = screenName;
		return this;
	}
}
