/*
 * One weapon, ammo, power-up or support entry, used in the shop lists and in the equip popup. It
 * shows the item's name, level or amount and prices, and is locked below the item's required
 * level. The regular button buys or upgrades a weapon or power-up for coins, the premium button
 * buys a pack of ammo or a support; a refusal raises the no-money popup through PlayerInfo.
 * Outside the shop screen a tap on the item equips it in its slot. Shown in the shop, an item
 * marks its category's unlocks as seen for the shop alerts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSShopItem : MonoBehaviour
{
	public Text textName;
	public Text textLevel;
	public Text textPriceRegular;
	public Text textPricePremium;
	public Text textRequiredLevel;
	public GameObject objectLocked;
	public Button buttonUpgradeRegular;
	public Button buttonBuyPremium;

	public bool shopScreenSetup;
	public bool isPrimary;
	public GSPanelEquipment panelEquipment;

	private GSPopupEquip.ItemType itemType;
	private int itemId;
	private bool locked;
	private int upgradePrice, packPrice;

	void Start()
	{
		Refresh();
	}

	void OnEnable()
	{
		Refresh();
	}

	public void SetupWeapon(WeaponType type)
	{
		Setup(GSPopupEquip.ItemType.Weapon, (int)type);
	}

	public void SetupAmmo(BulletType type)
	{
		Setup(GSPopupEquip.ItemType.Ammo, (int)type);
	}

	public void SetupPowerup(PowerupType type)
	{
		Setup(GSPopupEquip.ItemType.PowerUp, (int)type);
	}

	public void SetupSupport(SupportType type)
	{
		Setup(GSPopupEquip.ItemType.Support, (int)type);
	}

	private void Setup(GSPopupEquip.ItemType type, int id)
	{
		itemType = type;
		itemId = id;
		Refresh();
	}

	private void Refresh()
	{
		int requiredLevel = 0;
		upgradePrice = -1;
		packPrice = -1;
		switch (itemType)
		{
		case GSPopupEquip.ItemType.Weapon:
			int weaponLevel = PlayerInfo.GetWeaponLevel((WeaponType)itemId);
			textName.text = Lang.instance.weaponNames[itemId];
			textLevel.text = "LEVEL " + weaponLevel;
			requiredLevel = DWShopInfo.weaponRequiredLevel[(WeaponType)itemId];
			// The 0-based table read gives null past the last upgrade.
			if (GSWeapon.GetWeaponParams((WeaponType)itemId, weaponLevel) != null)
				upgradePrice = DWShopInfo.weaponPriceCoins[weaponLevel];
			break;
		case GSPopupEquip.ItemType.PowerUp:
			int powerupLevel = PlayerInfo.GetPowerupLevel((PowerupType)itemId);
			textName.text = ((PowerupType)itemId).ToString();
			textLevel.text = "LEVEL " + powerupLevel;
			requiredLevel = DWShopInfo.powerupRequiredLevel[(PowerupType)itemId];
			if (powerupLevel < DWShopInfo.powerupPriceCoins.Length)
				upgradePrice = DWShopInfo.powerupPriceCoins[powerupLevel];
			break;
		case GSPopupEquip.ItemType.Ammo:
			textName.text = ((BulletType)itemId).ToString();
			textLevel.text = string.Empty + PlayerInfo.GetAmmoAmount((BulletType)itemId, false);
			requiredLevel = DWShopInfo.bulletRequiredLevel[(BulletType)itemId];
			packPrice = DWShopInfo.bulletPriceNormal[(BulletType)itemId];
			break;
		case GSPopupEquip.ItemType.Support:
			textName.text = ((SupportType)itemId).ToString();
			textLevel.text = string.Empty + PlayerInfo.GetSupportAmount((SupportType)itemId);
			requiredLevel = DWShopInfo.supportRequiredLevel[(SupportType)itemId];
			packPrice = DWShopInfo.supportPriceCoins[(SupportType)itemId];
			break;
		}
		locked = PlayerInfo.Level < requiredLevel;
		objectLocked.SetActive(locked);
		textRequiredLevel.text = "LEVEL " + requiredLevel;
		buttonUpgradeRegular.gameObject.SetActive(upgradePrice >= 0);
		buttonUpgradeRegular.interactable = !locked;
		textPriceRegular.text = upgradePrice >= 0 ? string.Empty + upgradePrice : string.Empty;
		buttonBuyPremium.gameObject.SetActive(packPrice >= 0);
		buttonBuyPremium.interactable = !locked;
		textPricePremium.text = packPrice >= 0 ? string.Empty + packPrice : string.Empty;

		if (shopScreenSetup && gameObject.activeInHierarchy)
			PlayerPrefs.SetInt("2521cf38c591b441163ddb9f180c9f51." + "WASP"[(int)itemType], PlayerInfo.Level);
	}

	public void OnClickUpgradeRegular()
	{
		if (locked || upgradePrice < 0 || !PlayerInfo.TryToSpendCoins(upgradePrice))
			return;
		if (itemType == GSPopupEquip.ItemType.Weapon)
			PlayerInfo.SetWeaponLevel((WeaponType)itemId, PlayerInfo.GetWeaponLevel((WeaponType)itemId) + 1);
		else
			PlayerInfo.SetPowerupLevel((PowerupType)itemId, PlayerInfo.GetPowerupLevel((PowerupType)itemId) + 1);
		Refresh();
	}

	public void OnClickBuyPremium()
	{
		if (locked || packPrice < 0 || !PlayerInfo.TryToSpendCoins(packPrice))
			return;
		if (itemType == GSPopupEquip.ItemType.Ammo)
		{
			PlayerInfo.AddAmmo((BulletType)itemId, DWShopInfo.bulletAmountInPack[(BulletType)itemId]);
			DWUIUpdater.UpdateBullets();
		}
		else
			PlayerInfo.AddSupport((SupportType)itemId, 1);
		Refresh();
	}

	/// <summary>
	/// Tap on the item in the equip popup: the first or second slot follows isPrimary.
	/// </summary>
	public void OnClickEquip()
	{
		if (shopScreenSetup)
			return;
		switch (itemType)
		{
		case GSPopupEquip.ItemType.Weapon:
			if (isPrimary)
				DWEquipmentManager.firstWeaponSlot = (WeaponType)itemId;
			else
				DWEquipmentManager.secondWeaponSlot = (WeaponType)itemId;
			break;
		case GSPopupEquip.ItemType.Ammo:
			DWEquipmentManager.EquipAmmo((BulletType)itemId);
			break;
		case GSPopupEquip.ItemType.Support:
			if (isPrimary)
				DWEquipmentManager.firstSupportSlot = (SupportType)itemId;
			else
				DWEquipmentManager.secondSupportSlot = (SupportType)itemId;
			break;
		}
		DWEquipmentManager.Save();
		panelEquipment.Setup();
		if (GSMenuManager.instance.robotModelController != null)
			GSMenuManager.instance.robotModelController.Setup();
	}
}
