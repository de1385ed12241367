/*
 * The player's progress: experience and level, coins, diamonds (the premium "skulls"), ammo,
 * supports, weapon and power-up levels and the bought flags. Kept in PlayerPrefs: read on first
 * use (or by Load), written by Save, which every change made through this class calls.
 */
using System;
using UnityEngine;

public static class PlayerInfo
{
	/// <summary>
	/// Multipliers of the robot's own progress that GSWeapon applies to every weapon; all 1.
	/// </summary>
	public class CharacterProgress
	{
		public float damageMultiplier = 1f, fireRateMultiplier = 1f, heatingRateMultiplier = 1f,
			calmingRateMultiplier = 1f, calmingDelayMultiplier = 1f, overheatDelayMultiplier = 1f;
	}

	public static CharacterProgress characterProgress = new CharacterProgress();

	/// <summary>
	/// Raised when TryToSpendCoins or TryToSpendSkulls finds too little currency.
	/// </summary>
	public static event Action InsufficientCurrenciesEvent;

	public static int bulletsNormal, bulletsPiercing, bulletsExplo;
	public static bool noAds, noOverheating;

	static int xp, coins, diamonds, specialCount;
	static int[] supports = new int[4];
	static int[] weaponLevels = new int[21];
	static int[] powerupLevels = new int[3];

	static PlayerInfo()
	{
		Load();
	}

	public static int Coins { get { return coins; } }
	public static int Diamonds { get { return diamonds; } }

	/// <summary>
	/// Level n+1 needs 50 * n * (n + 1) XP: level 2 at 100, 3 at 300, 4 at 600, 5 at 1000.
	/// </summary>
	public static int Level {
		get {
			int level = 1;
			while (xp >= 50 * level * (level + 1))
				level++;
			return level;
		}
	}

	public static void AddCoins(int amount)
	{
		coins += amount;
		Save();
	}

	public static void AddDiamonds(int amount)
	{
		diamonds += amount;
		Save();
	}

	/// <summary>
	/// A gained level asks the menu to show the level-up rewards on its next start.
	/// </summary>
	public static void AddXP(int amount)
	{
		int level = Level;
		xp += amount;
		if (Level > level)
			GSMenuManager.showLevelUpRewards = true;
		Save();
	}

	public static bool TryToSpendCoins(int amount)
	{
		return TryToSpend(ref coins, amount);
	}

	public static bool TryToSpendSkulls(int amount)
	{
		return TryToSpend(ref diamonds, amount);
	}

	static bool TryToSpend(ref int currency, int amount)
	{
		if (currency < amount) {
			if (InsufficientCurrenciesEvent != null)
				InsufficientCurrenciesEvent();
			return false;
		}
		currency -= amount;
		Save();
		return true;
	}

	/// <summary>
	/// By default a pack kind reads the counter of its base kind, as the weapon spends it; with
	/// ownCounterOnly a pack kind has no counter of its own and reads 0. Unlimited has none.
	/// </summary>
	public static int GetAmmoAmount(BulletType type, bool ownCounterOnly = false)
	{
		switch (type) {
			case BulletType.Basic: return bulletsNormal;
			case BulletType.Piercing: return bulletsPiercing;
			case BulletType.Explo: return bulletsExplo;
			case BulletType.BasicPack: return ownCounterOnly ? 0 : bulletsNormal;
			case BulletType.PiercingPack: return ownCounterOnly ? 0 : bulletsPiercing;
			case BulletType.ExploPack: return ownCounterOnly ? 0 : bulletsExplo;
		}
		return 0;
	}

	/// <summary>
	/// Pack kinds fill their base counter; Unlimited adds nothing.
	/// </summary>
	public static void AddAmmo(BulletType type, int amount)
	{
		switch (type) {
			case BulletType.Basic: case BulletType.BasicPack: bulletsNormal += amount; break;
			case BulletType.Piercing: case BulletType.PiercingPack: bulletsPiercing += amount; break;
			case BulletType.Explo: case BulletType.ExploPack: bulletsExplo += amount; break;
		}
		Save();
	}

	public static int GetSupportAmount(SupportType type)
	{
		return supports[(int)type];
	}

	public static void AddSupport(SupportType type, int amount)
	{
		supports[(int)type] += amount;
		Save();
	}

	/// <summary>
	/// 0 means the weapon is not owned.
	/// </summary>
	public static int GetWeaponLevel(WeaponType type)
	{
		return type == WeaponType.None ? 0 : weaponLevels[(int)type];
	}

	public static void SetWeaponLevel(WeaponType type, int level)
	{
		weaponLevels[(int)type] = level;
		Save();
	}

	public static int GetPowerupLevel(PowerupType type)
	{
		return powerupLevels[(int)type];
	}

	public static void SetPowerupLevel(PowerupType type, int level)
	{
		powerupLevels[(int)type] = level;
		Save();
	}

	public static void Award(GSReward reward)
	{
		int amount = reward.amountOrId;
		switch (reward.rewardType) {
			case GSRewardType.Coins: coins += amount; break;
			case GSRewardType.Crystals: diamonds += amount; break;
			case GSRewardType.BulletsRegular: bulletsNormal += amount; break;
			case GSRewardType.BulletsPiercing: bulletsPiercing += amount; break;
			case GSRewardType.Weapon: weaponLevels[amount] = Mathf.Max(weaponLevels[amount], 1); break;
			case GSRewardType.Clothing:
				DWEquipmentManager.equippedClothing = (ClothingType)amount;
				DWEquipmentManager.Save();
				break;
			case GSRewardType.NoAds: noAds = true; break;
			case GSRewardType.NoOverheating: noOverheating = true; break;
		}
		Save();
	}

	/// <summary>
	/// A support slot whose support has run out takes an owned support that the other slot does
	/// not hold, if there is one.
	/// </summary>
	public static void RecheckSupports()
	{
		DWEquipmentManager.firstSupportSlot = OwnedSupportFor(DWEquipmentManager.firstSupportSlot, DWEquipmentManager.secondSupportSlot);
		DWEquipmentManager.secondSupportSlot = OwnedSupportFor(DWEquipmentManager.secondSupportSlot, DWEquipmentManager.firstSupportSlot);
		DWEquipmentManager.Save();
	}

	static SupportType OwnedSupportFor(SupportType slot, SupportType other)
	{
		if (GetSupportAmount(slot) > 0)
			return slot;
		for (int i = 0; i < supports.Length; i++) {
			if (supports[i] > 0 && i != (int)other)
				return (SupportType)i;
		}
		return slot;
	}

	/// <summary>
	/// Brings the weapon loadout in line with what is owned before it is shown or played: levels
	/// above the last upgrade of GSWeapon's table drop to it, an unowned first slot takes the
	/// first owned weapon and an unowned second slot is emptied. save writes the result at once.
	/// </summary>
	public static void CheckPendingWeaponUpgrades(bool save)
	{
		for (int i = 0; i < weaponLevels.Length; i++)
			weaponLevels[i] = Mathf.Min(weaponLevels[i], GSWeapon.WEAPONS_STATS[i].weaponParams.Length);
		if (GetWeaponLevel(DWEquipmentManager.firstWeaponSlot) == 0) {
			for (int i = 0; i < weaponLevels.Length; i++) {
				if (weaponLevels[i] > 0) {
					DWEquipmentManager.firstWeaponSlot = (WeaponType)i;
					break;
				}
			}
		}
		if (GetWeaponLevel(DWEquipmentManager.secondWeaponSlot) == 0)
			DWEquipmentManager.secondWeaponSlot = WeaponType.None;
		if (save) {
			Save();
			DWEquipmentManager.Save();
		}
	}

	/// <summary>
	/// Power-up levels above the last priced level of DWShopInfo drop to it; save writes at once.
	/// </summary>
	public static void CheckPendingPowerupUpgrades(bool save)
	{
		for (int i = 0; i < powerupLevels.Length; i++)
			powerupLevels[i] = Mathf.Clamp(powerupLevels[i], 0, DWShopInfo.powerupPriceCoins.Length);
		if (save)
			Save();
	}

	/// <summary>
	/// Plays started since the special offers were last shown (DWEnergyManager counts them).
	/// </summary>
	public static int GetSpecialCount()
	{
		return specialCount;
	}

	public static void SetSpecialCount(int count)
	{
		specialCount = count;
		Save();
	}

	/// <summary>
	/// A new player owns the first weapon at level 1 and 1000 basic bullets.
	/// </summary>
	public static void Load()
	{
		xp = PlayerPrefs.GetInt("player.xp", 0);
		coins = PlayerPrefs.GetInt("player.coins", 0);
		diamonds = PlayerPrefs.GetInt("player.diamonds", 0);
		bulletsNormal = PlayerPrefs.GetInt("player.bulletsNormal", 1000);
		bulletsPiercing = PlayerPrefs.GetInt("player.bulletsPiercing", 0);
		bulletsExplo = PlayerPrefs.GetInt("player.bulletsExplo", 0);
		noAds = PlayerPrefs.GetInt("player.noAds", 0) == 1;
		noOverheating = PlayerPrefs.GetInt("player.noOverheating", 0) == 1;
		specialCount = PlayerPrefs.GetInt("player.specialCount", 0);
		for (int i = 0; i < supports.Length; i++)
			supports[i] = PlayerPrefs.GetInt("player.support" + i, 0);
		for (int i = 0; i < weaponLevels.Length; i++)
			weaponLevels[i] = PlayerPrefs.GetInt("player.weapon" + i, i == 0 ? 1 : 0);
		for (int i = 0; i < powerupLevels.Length; i++)
			powerupLevels[i] = PlayerPrefs.GetInt("player.powerup" + i, 0);
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("player.xp", xp);
		PlayerPrefs.SetInt("player.coins", coins);
		PlayerPrefs.SetInt("player.diamonds", diamonds);
		PlayerPrefs.SetInt("player.bulletsNormal", bulletsNormal);
		PlayerPrefs.SetInt("player.bulletsPiercing", bulletsPiercing);
		PlayerPrefs.SetInt("player.bulletsExplo", bulletsExplo);
		PlayerPrefs.SetInt("player.noAds", noAds ? 1 : 0);
		PlayerPrefs.SetInt("player.noOverheating", noOverheating ? 1 : 0);
		PlayerPrefs.SetInt("player.specialCount", specialCount);
		for (int i = 0; i < supports.Length; i++)
			PlayerPrefs.SetInt("player.support" + i, supports[i]);
		for (int i = 0; i < weaponLevels.Length; i++)
			PlayerPrefs.SetInt("player.weapon" + i, weaponLevels[i]);
		for (int i = 0; i < powerupLevels.Length; i++)
			PlayerPrefs.SetInt("player.powerup" + i, powerupLevels[i]);
		PlayerPrefs.Save();
	}
}
