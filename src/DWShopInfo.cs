/*
 * The shop's tables: the player level each item needs, and the prices in coins (crystals for the
 * chests). Upgrade tables are indexed by the level the item has now, 0 being the purchase.
 */
using System.Collections.Generic;

public static class DWShopInfo
{
	public static readonly Dictionary<WeaponType, int> weaponRequiredLevel = new Dictionary<WeaponType, int>();

	public static readonly Dictionary<BulletType, int> bulletRequiredLevel = new Dictionary<BulletType, int> {
		{ BulletType.Basic, 1 }, { BulletType.Piercing, 3 }, { BulletType.Explo, 6 }, { BulletType.Unlimited, 10 },
		{ BulletType.BasicPack, 1 }, { BulletType.PiercingPack, 3 }, { BulletType.ExploPack, 6 }
	};

	public static readonly Dictionary<PowerupType, int> powerupRequiredLevel = new Dictionary<PowerupType, int> {
		{ PowerupType.Damage, 2 }, { PowerupType.FireRate, 4 }, { PowerupType.Armor, 6 }
	};

	public static readonly Dictionary<SupportType, int> supportRequiredLevel = new Dictionary<SupportType, int> {
		{ SupportType.Grenade, 1 }, { SupportType.Molotov, 2 }, { SupportType.Defibrilator, 4 }, { SupportType.InfiniteAmmo, 5 }
	};

	/// <summary>
	/// Coins for one pack of a bullet kind, in the shop and when the weapon buys ammo in a run;
	/// -1 for Unlimited, which is not sold.
	/// </summary>
	public static readonly Dictionary<BulletType, int> bulletPriceNormal = new Dictionary<BulletType, int> {
		{ BulletType.Basic, 10 }, { BulletType.Piercing, 20 }, { BulletType.Explo, 30 }, { BulletType.Unlimited, -1 },
		{ BulletType.BasicPack, 80 }, { BulletType.PiercingPack, 160 }, { BulletType.ExploPack, 240 }
	};

	public static readonly Dictionary<BulletType, int> bulletAmountInPack = new Dictionary<BulletType, int> {
		{ BulletType.Basic, 100 }, { BulletType.Piercing, 100 }, { BulletType.Explo, 100 }, { BulletType.Unlimited, 0 },
		{ BulletType.BasicPack, 1000 }, { BulletType.PiercingPack, 1000 }, { BulletType.ExploPack, 1000 }
	};

	/// <summary>
	/// Coins to buy a weapon (index 0) and to upgrade it from level 1 and 2.
	/// </summary>
	public static readonly int[] weaponPriceCoins = { 1000, 500, 1500 };

	/// <summary>
	/// Coins to raise a power-up from level 0, 1 and 2; its last level is the table's length.
	/// </summary>
	public static readonly int[] powerupPriceCoins = { 500, 1500, 3000 };

	public static readonly Dictionary<SupportType, int> supportPriceCoins = new Dictionary<SupportType, int> {
		{ SupportType.Grenade, 300 }, { SupportType.Molotov, 300 }, { SupportType.Defibrilator, 500 }, { SupportType.InfiniteAmmo, 800 }
	};

	public static readonly Dictionary<GSTreasureChestType, int> treasureChestPriceCrystals = new Dictionary<GSTreasureChestType, int> {
		{ GSTreasureChestType.Unique, 300 }, { GSTreasureChestType.Rare, 150 }, { GSTreasureChestType.Common, 50 }
	};

	/// <summary>
	/// The first weapon is owned from the start; each later one needs one level more.
	/// </summary>
	static DWShopInfo()
	{
		for (int i = 0; i < 21; i++)
			weaponRequiredLevel[(WeaponType)i] = i + 1;
	}
}
