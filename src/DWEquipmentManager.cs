/*
 * What the robot takes into a run: two weapon slots, the bullet kind, two support slots and the
 * clothing. The second weapon slot holds a weapon only while it is unlocked, for good (bought) or
 * until a time (a watched video); otherwise it reads None. Kept in PlayerPrefs.
 */
using System;
using UnityEngine;

public static class DWEquipmentManager
{
	public static WeaponType firstWeaponSlot;
	public static BulletType bulletSlot;
	public static SupportType firstSupportSlot, secondSupportSlot;
	public static ClothingType equippedClothing;

	static WeaponType secondWeapon;
	static bool secondWeaponSlotBought, secondSupportSlotBought;
	static DateTime secondWeaponSlotUntil, secondSupportSlotUntil;

	static DWEquipmentManager()
	{
		Load();
	}

	public static WeaponType secondWeaponSlot {
		get { return IsSecondWeaponSlotEnabled() ? secondWeapon : WeaponType.None; }
		set { secondWeapon = value; }
	}

	public static bool IsSecondWeaponSlotEnabled()
	{
		return secondWeaponSlotBought || DateTime.UtcNow < secondWeaponSlotUntil;
	}

	public static bool IsSecondSupportSlotEnabled()
	{
		return secondSupportSlotBought || DateTime.UtcNow < secondSupportSlotUntil;
	}

	public static void EnableSecondWeaponSlot()
	{
		secondWeaponSlotBought = true;
	}

	public static void EnableSecondSupportSlot()
	{
		secondSupportSlotBought = true;
	}

	public static void TimedEnableSecondWeaponSlot(int seconds)
	{
		secondWeaponSlotUntil = DateTime.UtcNow.AddSeconds(seconds);
		Save();
	}

	public static void TimedEnableSecondSupportSlot(int seconds)
	{
		secondSupportSlotUntil = DateTime.UtcNow.AddSeconds(seconds);
		Save();
	}

	public static void EquipAmmo(BulletType type)
	{
		bulletSlot = type;
		Save();
	}

	/// <summary>
	/// With exact only the very kind counts; otherwise a pack kind and its base kind are the same.
	/// </summary>
	public static bool IsAmmoEquipped(BulletType type, bool exact)
	{
		return exact ? bulletSlot == type : BaseKind(bulletSlot) == BaseKind(type);
	}

	static BulletType BaseKind(BulletType type)
	{
		return type >= BulletType.BasicPack ? (BulletType)(type - BulletType.BasicPack) : type;
	}

	/// <summary>
	/// A new player carries the first weapon, basic bullets, grenades and molotovs, default clothes.
	/// </summary>
	public static void Load()
	{
		firstWeaponSlot = (WeaponType)PlayerPrefs.GetInt("equipment.weapon1", (int)WeaponType.RadiatorBlaster);
		secondWeapon = (WeaponType)PlayerPrefs.GetInt("equipment.weapon2", (int)WeaponType.None);
		bulletSlot = (BulletType)PlayerPrefs.GetInt("equipment.bullets", (int)BulletType.Basic);
		firstSupportSlot = (SupportType)PlayerPrefs.GetInt("equipment.support1", (int)SupportType.Grenade);
		secondSupportSlot = (SupportType)PlayerPrefs.GetInt("equipment.support2", (int)SupportType.Molotov);
		equippedClothing = (ClothingType)PlayerPrefs.GetInt("equipment.clothing", (int)ClothingType.Default);
		secondWeaponSlotBought = PlayerPrefs.GetInt("equipment.weapon2Bought", 0) == 1;
		secondSupportSlotBought = PlayerPrefs.GetInt("equipment.support2Bought", 0) == 1;
		secondWeaponSlotUntil = new DateTime(long.Parse(PlayerPrefs.GetString("equipment.weapon2Until", "0")), DateTimeKind.Utc);
		secondSupportSlotUntil = new DateTime(long.Parse(PlayerPrefs.GetString("equipment.support2Until", "0")), DateTimeKind.Utc);
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("equipment.weapon1", (int)firstWeaponSlot);
		PlayerPrefs.SetInt("equipment.weapon2", (int)secondWeapon);
		PlayerPrefs.SetInt("equipment.bullets", (int)bulletSlot);
		PlayerPrefs.SetInt("equipment.support1", (int)firstSupportSlot);
		PlayerPrefs.SetInt("equipment.support2", (int)secondSupportSlot);
		PlayerPrefs.SetInt("equipment.clothing", (int)equippedClothing);
		PlayerPrefs.SetInt("equipment.weapon2Bought", secondWeaponSlotBought ? 1 : 0);
		PlayerPrefs.SetInt("equipment.support2Bought", secondSupportSlotBought ? 1 : 0);
		PlayerPrefs.SetString("equipment.weapon2Until", secondWeaponSlotUntil.Ticks.ToString());
		PlayerPrefs.SetString("equipment.support2Until", secondSupportSlotUntil.Ticks.ToString());
		PlayerPrefs.Save();
	}
}
