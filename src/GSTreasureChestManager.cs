/*
 * Draws the reward of a treasure chest: an even pick from the rewards its type can hold. Common,
 * Rare and Unique are the bought chests; the reward categories hold coins, gear or trinkets.
 */
using System.Collections.Generic;

public static class GSTreasureChestManager
{
	static readonly Dictionary<GSTreasureChestType, GSReward[]> contents = new Dictionary<GSTreasureChestType, GSReward[]> {
		{ GSTreasureChestType.Common, new GSReward[] { new GSReward(GSRewardType.Coins, 1000), new GSReward(GSRewardType.BulletsRegular, 500), new GSReward(GSRewardType.BulletsPiercing, 100) } },
		{ GSTreasureChestType.Rare, new GSReward[] { new GSReward(GSRewardType.Coins, 4000), new GSReward(GSRewardType.BulletsPiercing, 500), new GSReward(GSRewardType.Weapon, (int)WeaponType.Laser) } },
		{ GSTreasureChestType.Unique, new GSReward[] { new GSReward(GSRewardType.Weapon, (int)WeaponType.DualLaser), new GSReward(GSRewardType.Clothing, (int)ClothingType.Ninja), new GSReward(GSRewardType.Crystals, 500) } },
		{ GSTreasureChestType.MoneyReward, new GSReward[] { new GSReward(GSRewardType.Coins, 500), new GSReward(GSRewardType.Coins, 2000), new GSReward(GSRewardType.Crystals, 20) } },
		{ GSTreasureChestType.EquipmentReward, new GSReward[] { new GSReward(GSRewardType.Weapon, (int)WeaponType.Laser), new GSReward(GSRewardType.BulletsRegular, 1000) } },
		{ GSTreasureChestType.TrinketReward, new GSReward[] { new GSReward(GSRewardType.Clothing, (int)ClothingType.Military), new GSReward(GSRewardType.Clothing, (int)ClothingType.Police) } }
	};

	public static GSReward GetRandomReward(GSTreasureChestType type)
	{
		return contents[type].GetRandom();
	}
}
