/*
 * Counts how many consecutive days the game has been opened since a first-launch time, and keeps
 * the count and that time in PlayerPrefs. Start registers the instance and then loads. Check runs
 * again whenever the app resumes from pause. Missing, unreadable or out-of-sequence data resets
 * the count to zero, starting from now.
 */
using System;
using UnityEngine;

public class ConsecutiveLaunchChecker : MonoBehaviour
{
	private const string datePrefsKey = "date";
	private static ConsecutiveLaunchChecker instance;
	private int consecutiveDaysSinceFirstLogin;
	private DateTime firstLoginDate;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		Load();
	}

	//----------------------------------------------------------------------
	private void Load()
	{
		try
		{
			string savedData = PlayerPrefs.GetString(datePrefsKey);

			if(!string.IsNullOrEmpty(savedData))
			{
				// The "u" date format contains no dots, so splitting on '.' leaves the count and
				// the whole date.
				string[] dateAndConsecutiveDayCount = savedData.Split('.');
				consecutiveDaysSinceFirstLogin = int.Parse(dateAndConsecutiveDayCount[0]);
				firstLoginDate = DateTime.Parse(dateAndConsecutiveDayCount[1]).ToUniversalTime();

				Check();
			}
			else
			{
				Reset();
			}
		}
		catch(Exception)
		{
			Reset();
		}
	}

	//------------------------------------------------------------------------------
	private void Save()
	{
		PlayerPrefs.SetString(datePrefsKey, consecutiveDaysSinceFirstLogin + "." + firstLoginDate.ToString("u"));
		PlayerPrefs.Save();
	}

	//------------------------------------------------------------------------------
	public static void Reset()
	{
		if(instance)
		{
			instance.InstanceReset();
		}
	}

	//------------------------------------------------------------------------------
	private void InstanceReset()
	{
		this.consecutiveDaysSinceFirstLogin = 0;
		this.firstLoginDate = DateTime.UtcNow;

		Save();
	}

	//------------------------------------------------------------------------------
	private void Check()
	{
		// Counts whole 24-hour periods since the first launch, not calendar days.
		int consecutiveDays =  (DateTime.UtcNow - firstLoginDate).Days;

		// Example: with a stored count of 2, a value of 2 or 3 is kept. A value of 4 means a day
		// was skipped and 1 means the clock went back, and both reset the count.
		if(consecutiveDays < consecutiveDaysSinceFirstLogin || consecutiveDays > consecutiveDaysSinceFirstLogin + 1)
		{
			Reset();
		}
		else
		{
			this.consecutiveDaysSinceFirstLogin = consecutiveDays;
			Save();
		}
	}

	//------------------------------------------------------------------------------
	private void OnApplicationPause (bool paused)
	{
		if(instance && !paused)
		{
			Check();
		}
	}
}
