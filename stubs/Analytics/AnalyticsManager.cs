/* Stand-in for the analytics service: the screen shown is written to the log. */
using UnityEngine;

public static class AnalyticsManager
{
	/// <summary>screen is the game's panel type; its name is logged.</summary>
	public static void LogAnalyticsActionScreen(object screen)
	{
		Debug.Log("Analytics screen: " + screen);
	}
}
