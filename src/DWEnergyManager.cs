/*
 * Energy to start runs: one point a run, at most 10, one point regained every 10 minutes of real
 * time. With endlessEnergy runs cost nothing. Kept in PlayerPrefs with the time of the last regain.
 */
using System;
using UnityEngine;

public static class DWEnergyManager
{
	public const int MAX_ENERGY = 10;
	const int SECONDS_PER_POINT = 600;

	public static bool endlessEnergy;

	static int stored;
	static DateTime lastRegain;

	static DWEnergyManager()
	{
		stored = PlayerPrefs.GetInt("energy", MAX_ENERGY);
		lastRegain = new DateTime(long.Parse(PlayerPrefs.GetString("energy.time", DateTime.UtcNow.Ticks.ToString())), DateTimeKind.Utc);
	}

	public static int energy {
		get {
			Regain();
			return stored;
		}
	}

	static void Regain()
	{
		if (stored >= MAX_ENERGY) {
			lastRegain = DateTime.UtcNow;
			return;
		}
		int points = (int)((DateTime.UtcNow - lastRegain).TotalSeconds / SECONDS_PER_POINT);
		if (points > 0) {
			stored = Mathf.Min(MAX_ENERGY, stored + points);
			lastRegain = lastRegain.AddSeconds(points * SECONDS_PER_POINT);
			Save();
		}
	}

	public static bool CanUseEnergy(int amount)
	{
		return endlessEnergy || energy >= amount;
	}

	/// <summary>
	/// Every run started also counts towards showing the special offers (PlayerInfo's count).
	/// </summary>
	public static bool TryUseEnergy(int amount)
	{
		if (!CanUseEnergy(amount))
			return false;
		if (!endlessEnergy) {
			stored -= amount;
			Save();
		}
		PlayerInfo.SetSpecialCount(PlayerInfo.GetSpecialCount() + 1);
		return true;
	}

	static void Save()
	{
		PlayerPrefs.SetInt("energy", stored);
		PlayerPrefs.SetString("energy.time", lastRegain.Ticks.ToString());
		PlayerPrefs.Save();
	}
}
