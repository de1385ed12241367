/*
 * Level-up popup: shows the player's level and, when opened for a gained level, what that level
 * unlocks in the shop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GSPopupLevelUp : GSPopup
{
	public bool showRewardsForGainedLevel;
	public Text textLevel;
	public GameObject objectRewards;
	public Text textRewards;

	void OnEnable()
	{
		int level = PlayerInfo.Level;
		textLevel.text = string.Empty + level;
		string rewards = string.Empty;
		foreach (KeyValuePair<WeaponType, int> req in DWShopInfo.weaponRequiredLevel)
		{
			if (req.Value == level)
				rewards += Lang.instance.weaponNames[(int)req.Key] + "\n";
		}
		rewards += Unlocked(DWShopInfo.bulletRequiredLevel, level) + Unlocked(DWShopInfo.powerupRequiredLevel, level) + Unlocked(DWShopInfo.supportRequiredLevel, level);
		textRewards.text = rewards;
		objectRewards.SetActive(showRewardsForGainedLevel);
		// One request opens the rewards once.
		showRewardsForGainedLevel = false;
	}

	private static string Unlocked<T>(Dictionary<T, int> requiredLevels, int level)
	{
		string names = string.Empty;
		foreach (KeyValuePair<T, int> req in requiredLevels)
		{
			if (req.Value == level)
				names += req.Key + "\n";
		}
		return names;
	}
}
