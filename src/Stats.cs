/*
 * The player's totals over all runs (mutants killed, coins, distance, points), which the
 * achievements are unlocked from. Kept in PlayerPrefs.
 */
using UnityEngine;

public static class Stats
{
	public static int totalKills, totalCoins, totalDistance, totalPoints;

	static Stats()
	{
		totalKills = PlayerPrefs.GetInt("stats.kills", 0);
		totalCoins = PlayerPrefs.GetInt("stats.coins", 0);
		totalDistance = PlayerPrefs.GetInt("stats.distance", 0);
		totalPoints = PlayerPrefs.GetInt("stats.points", 0);
	}

	/// <summary>
	/// A run's skulls are the mutants it killed.
	/// </summary>
	public static void AddRunResults(RunData run)
	{
		totalKills += run.Skulls;
		totalCoins += run.Coins;
		totalDistance += run.Distance;
		totalPoints += run.Points;
		PlayerPrefs.SetInt("stats.kills", totalKills);
		PlayerPrefs.SetInt("stats.coins", totalCoins);
		PlayerPrefs.SetInt("stats.distance", totalDistance);
		PlayerPrefs.SetInt("stats.points", totalPoints);
		PlayerPrefs.Save();
	}
}
