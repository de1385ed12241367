/*
 * Hands out the picture for a reward: a blank placeholder sprite per reward type.
 */
using UnityEngine;

public class DWIconManager
{
	public static readonly DWIconManager instance = new DWIconManager();

	readonly Sprite[] icons = new Sprite[System.Enum.GetValues(typeof(GSRewardType)).Length];

	DWIconManager()
	{
		for (int i = 0; i < icons.Length; i++)
			icons[i] = new Sprite { name = "icon_" + (GSRewardType)i };
	}

	public Sprite GetRewardIcon(GSReward reward)
	{
		return icons[(int)reward.rewardType];
	}

	/// <summary>
	/// The larger picture of the special offers; the same placeholder.
	/// </summary>
	public Sprite GetRewardGraphic(GSReward reward)
	{
		return GetRewardIcon(reward);
	}
}
