/*
 * Lets the player cycle through the owned items of one equipment kind and shows the chosen one in
 * a shared shop item widget. Setup builds the list of owned ids for weapons, ammo or supports and
 * starts at the id already in the matching slot. It also hands the widget its slot side and panel.
 * The arrow handlers then step through that list with wraparound and call SetupItem to redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GSPopupEquip : GSPopup
{
	public GameObject[] buttonsNavigationArrows;
	public GSShopItem shopItem;
	public GSPanelEquipment panelEquipment;
	private GSPopupEquip.ItemType itemsType;
	private int currentItem;
	private int slotId;
	private List<int> availableItems = new List<int>();

	public GSPopupEquip()
	{
	}

	private void Start()
	{
	}

	public void Setup(GSPopupEquip.ItemType type, bool primarySlot)
	{
		this.itemsType = type;
		this.availableItems = new List<int>();
		this.currentItem = 0;
		switch (type)
		{
		case GSPopupEquip.ItemType.Weapon:
			// Slot numbers: weapons 0 and 1, ammo 2, supports 3 and 4.
			this.slotId = primarySlot ? 0 : 1;
			this.availableItems.AddRange(GSPopupEquip.GetAvailableWeapons());
			this.currentItem = this.availableItems.IndexOf((int)(primarySlot ? DWEquipmentManager.firstWeaponSlot : DWEquipmentManager.secondWeaponSlot));
			break;
		case GSPopupEquip.ItemType.Ammo:
			this.slotId = 2;
			this.availableItems.AddRange(GSPopupEquip.GetAvailableAmmo());
			this.currentItem = this.availableItems.IndexOf((int)DWEquipmentManager.bulletSlot);
			break;
		case GSPopupEquip.ItemType.Support:
			this.slotId = primarySlot ? 3 : 4;
			this.availableItems.AddRange(GSPopupEquip.GetAvailableSupports());
			this.currentItem = this.availableItems.IndexOf((int)(primarySlot ? DWEquipmentManager.firstSupportSlot : DWEquipmentManager.secondSupportSlot));
			break;
		}
		for (int i = 0; i < this.buttonsNavigationArrows.Length; i++)
		{
			// The arrows are hidden when there is one item or none, since stepping would go
			// nowhere.
			this.buttonsNavigationArrows[i].SetActive(this.availableItems.Count > 1);
		}
		this.shopItem.shopScreenSetup = false;
		this.shopItem.isPrimary = primarySlot;
		this.shopItem.panelEquipment = this.panelEquipment;
		// IndexOf returns -1 when the equipped id is not in the list, so the first entry is used
		// instead. The list must not be empty here; GetAvailableAmmo guarantees this, but the
		// weapon and support lists do not.
		if (this.currentItem == -1)
		{
			this.currentItem = 0;
		}
		this.SetupItem(this.availableItems[this.currentItem]);
	}

	public void SetupItem(int id)
	{
		switch (this.itemsType)
		{
		case GSPopupEquip.ItemType.Weapon:
			this.shopItem.SetupWeapon((WeaponType)id);
			break;
		case GSPopupEquip.ItemType.Ammo:
			this.shopItem.SetupAmmo((BulletType)id);
			break;
		case GSPopupEquip.ItemType.Support:
			this.shopItem.SetupSupport((SupportType)id);
			break;
		}
	}

	public void onClickLeft()
	{
		this.currentItem--;
		if (this.currentItem < 0)
		{
			// Wraps to the end, e.g. with three items index 0 becomes 2.
			this.currentItem = this.availableItems.Count - 1;
		}
		this.SetupItem(this.availableItems[this.currentItem]);
	}

	public void onClickRight()
	{
		this.currentItem++;
		if (this.currentItem >= this.availableItems.Count)
		{
			this.currentItem = 0;
		}
		this.SetupItem(this.availableItems[this.currentItem]);
	}

	public static List<int> GetAvailableWeapons()
	{
		List<int> list = new List<int>();
		// Scans weapon ids 0 to 20 and keeps those with a level above zero.
		for (int i = 0; i < 21; i++)
		{
			if (PlayerInfo.GetWeaponLevel((WeaponType)i) > 0)
			{
				list.Add(i);
			}
		}
		return list;
	}

	public static List<int> GetAvailableAmmo()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < 7; i++)
		{
			// An ammo type counts when some is owned or when it is equipped, so the equipped type
			// stays selectable at zero stock.
			if ((PlayerInfo.GetAmmoAmount((BulletType)i, true) > 0) || DWEquipmentManager.IsAmmoEquipped((BulletType)i, true))
			{
				list.Add(i);
			}
			else if (DWSupportManager.InfiniteAmmo() && (i == 6))
			{
			}
		}
		// Falls back to ammo id 0 so the list is never empty.
		if (list.Count == 0)
		{
			list.Add(0);
		}
		return list;
	}

	public static List<int> GetAvailableSupports()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			// A support counts when it is owned or when it sits in either support slot.
			if ((PlayerInfo.GetSupportAmount((SupportType)i) > 0) || ((int)DWEquipmentManager.firstSupportSlot == i) || ((int)DWEquipmentManager.secondSupportSlot == i))
			{
				list.Add(i);
			}
		}
		return list;
	}

	public static bool IsWeaponBought(WeaponType type)
	{
		return PlayerInfo.GetWeaponLevel(type) > 0;
	}

	public enum ItemType
	{
		Weapon,
		Ammo,
		Support,
		PowerUp
	}
}
