/*
 * Asks for a store rating at every menu start from the fifth on, until the player rates or says
 * never; later starts the count again. The count and the answer are kept in PlayerPrefs.
 */
using UnityEngine;

public static class DWRaterManager
{
	const int LAUNCHES_BEFORE_ASKING = 5;
	const string STORE_URL = "market://details?id=com.example.robotshooter";

	/// <summary>
	/// Called at each menu start; when it is time, the menu shows the rate popup.
	/// </summary>
	public static void TryRate()
	{
		if (PlayerPrefs.GetInt("rater.done", 0) == 1)
			return;
		int launches = PlayerPrefs.GetInt("rater.launches", 0) + 1;
		PlayerPrefs.SetInt("rater.launches", launches);
		PlayerPrefs.Save();
		if (launches >= LAUNCHES_BEFORE_ASKING)
			GSMenuManager.showRater = true;
	}

	public static void OnRated()
	{
		Application.OpenURL(STORE_URL);
		OnNever();
	}

	public static void OnLater()
	{
		PlayerPrefs.SetInt("rater.launches", 0);
		PlayerPrefs.Save();
	}

	public static void OnNever()
	{
		PlayerPrefs.SetInt("rater.done", 1);
		PlayerPrefs.Save();
	}
}
