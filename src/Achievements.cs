/*
 * The achievements by type; every tier pays crystals. RefreshTiers unlocks the tiers that the
 * totals in Stats have reached since.
 */
public static class Achievements
{
	public enum Type
	{
		KillMutants,
		CollectCoins,
		ScorePoints,
		END
	}

	/// <summary>
	/// Entries are looked up by (int)Type, so each one must sit at its type's position. Each row
	/// has three thresholds and three crystal rewards of 10, 25 and 50.
	/// </summary>
	static readonly Achievement[] achievements = {
		new Achievement(Type.KillMutants, "MUTANT HUNTER", "Kill {0} mutants", new int[] { 3, 100, 1000 }, Crystals(10, 25, 50)),
		new Achievement(Type.CollectCoins, "COLLECTOR", "Collect {0} coins", new int[] { 3, 1000, 10000 }, Crystals(10, 25, 50)),
		new Achievement(Type.ScorePoints, "HIGH SCORER", "Score {0} points", new int[] { 500, 10000, 100000 }, Crystals(10, 25, 50))
	};

	/// <summary>
	/// Makes one crystal reward per amount, in the given order; no amounts give an empty array.
	/// </summary>
	static GSReward[] Crystals(params int[] amounts)
	{
		GSReward[] rewards = new GSReward[amounts.Length];
		for (int i = 0; i < amounts.Length; i++)
			rewards[i] = new GSReward(GSRewardType.Crystals, amounts[i]);
		return rewards;
	}

	/// <summary>
	/// Type.END has no entry, so passing it indexes past the array and throws.
	/// </summary>
	public static Achievement GetByType(Type type)
	{
		return achievements[(int)type];
	}

	public static int GetNumberOfTiers(Type type)
	{
		return achievements[(int)type].thresholds.Length;
	}

	/// <summary>
	/// Each achievement updates its own tier, in declaration order.
	/// </summary>
	public static void RefreshTiers()
	{
		foreach (Achievement achievement in achievements)
			achievement.RefreshTier();
	}
}
