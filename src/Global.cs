/*
 * Starts, once, the helpers that live for the whole program under the persistent anchor: the
 * shader changer, the daily reward manager and the consecutive launch checker.
 */
using UnityEngine;

public static class Global
{
	static bool initialized;

	public static void Init()
	{
		if (initialized)
			return;
		initialized = true;

		CSShaderChanger.Init();

		GameObject helpers = new GameObject("GlobalHelpers");
		helpers.transform.parent = PersistentAnchor.Get();
		helpers.AddComponent<CSDailyRewardManager>();
		helpers.AddComponent<ConsecutiveLaunchChecker>();
	}
}
