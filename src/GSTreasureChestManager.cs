/*
 * Draws the reward of a bought treasure chest (Common, Rare or Unique): an even pick from the
 * rewards its type can hold.
 */
using System.Collections.Generic;

public static class GSTreasureChestManager
{
	static readonly Dictionary<GSTreasureChestType, GSReward[]> contents = new Dictionary<GSTreasureChestType, GSReward[]> {
		{ GSTreasureChestType.Common, new GSReward[] { new GSReward(GSRewardType.Coins, 1000), new GSReward(GSRewardType.BulletsRegular, 500), new GSReward(GSRewardType.BulletsPiercing, 100) } },
		{ GSTreasureChestType.Rare, new GSReward[] { new GSReward(GSRewardType.Coins, 4000), new GSReward(GSRewardType.BulletsPiercing, 500), new GSReward(GSRewardType.Weapon, (int)WeaponType.Laser) } },
		{ GSTreasureChestType.Unique, new GSReward[] { new GSReward(GSRewardType.Weapon, (int)WeaponType.DualLaser), new GSReward(GSRewardType.Clothing, (int)ClothingType.Ninja), new GSReward(GSRewardType.Crystals, 500) } }
	};

	public static GSReward GetRandomReward(GSTreasureChestType type)
	{
		return contents[type].GetRandom();
	}
}
