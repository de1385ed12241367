/*
 * One achievement: a total from Stats and the tiers it is measured against, each with a reward.
 * A tier is unlocked once the total reaches it (checked by RefreshTier) and claimed once its
 * reward was taken; claims are kept in PlayerPrefs.
 */
using UnityEngine;

public class Achievement
{
	public Achievements.Type type;
	public string title;
	public int[] thresholds;
	public GSReward[] rewards;

	string descriptionFormat;
	int unlockedTiers;

	public Achievement(Achievements.Type type, string title, string descriptionFormat, int[] thresholds, GSReward[] rewards)
	{
		this.type = type;
		this.title = title;
		this.descriptionFormat = descriptionFormat;
		this.thresholds = thresholds;
		this.rewards = rewards;
		RefreshTier();
	}

	public int GetProgress()
	{
		switch (type) {
			case Achievements.Type.KillMutants: return Stats.totalKills;
			case Achievements.Type.CollectCoins: return Stats.totalCoins;
			default: return Stats.totalPoints;
		}
	}

	public string GetDescription(int tier)
	{
		return string.Format(descriptionFormat, thresholds[tier]);
	}

	public void RefreshTier()
	{
		while (unlockedTiers < thresholds.Length && GetProgress() >= thresholds[unlockedTiers])
			unlockedTiers++;
	}

	public bool IsUnlocked(int tier)
	{
		return tier < unlockedTiers;
	}

	public bool IsClaimed(int tier)
	{
		return PlayerPrefs.GetInt("achievement." + type + "." + tier, 0) == 1;
	}

	/// <summary>
	/// Pays an unlocked tier's reward once; false when it is locked or already claimed.
	/// </summary>
	public bool Claim(int tier)
	{
		if (!IsUnlocked(tier) || IsClaimed(tier))
			return false;
		PlayerPrefs.SetInt("achievement." + type + "." + tier, 1);
		PlayerInfo.Award(rewards[tier]);
		return true;
	}
}
