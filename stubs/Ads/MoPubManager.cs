/* Stand-in for the rewarded-video ad network's event hub: raises the shown event when a video has been watched to the end. */
using System;

public static class MoPubManager
{
	public static event Action<string> onRewardedVideoShownEvent;

	internal static void RaiseRewardedVideoShown(string adUnitId)
	{
		if (onRewardedVideoShownEvent != null)
		{
			onRewardedVideoShownEvent(adUnitId);
		}
	}
}
