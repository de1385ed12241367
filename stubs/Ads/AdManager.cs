/* Stand-in for the ad service: a rewarded video is always ready and allowed, and showing one ends as a finished video. */
using UnityEngine;

public static class AdManager
{
	private const string AD_UNIT_ID = "rewarded-video";

	public static bool isVideoReady()
	{
		return true;
	}

	public static bool AllowedToWatchVideo()
	{
		return true;
	}

	/// <summary>The flag is passed on by the callers; a finished video answers the same either way.</summary>
	public static void ShowVideo(bool rewarded)
	{
		Debug.Log("Ad video shown: " + AD_UNIT_ID);
		MoPubManager.RaiseRewardedVideoShown(AD_UNIT_ID);
	}
}
