/*
 * One slot of the equipment screen (a weapon, the ammo or a support slot). Init shows what the
 * slot holds, or its lock while a second slot is not unlocked; a tap opens the equip popup for
 * the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class DWItemView : MonoBehaviour
{
	public GSPopupEquip.ItemType itemType;
	public bool primarySlot;
	public Text textName;
	public GameObject objectLocked;
	private bool locked;

	public void Init()
	{
		locked = false;
		switch (itemType)
		{
		case GSPopupEquip.ItemType.Weapon:
			WeaponType weapon = primarySlot ? DWEquipmentManager.firstWeaponSlot : DWEquipmentManager.secondWeaponSlot;
			textName.text = weapon == WeaponType.None ? string.Empty : Lang.instance.weaponNames[(int)weapon];
			locked = !primarySlot && !DWEquipmentManager.IsSecondWeaponSlotEnabled();
			break;
		case GSPopupEquip.ItemType.Ammo:
			textName.text = DWEquipmentManager.bulletSlot.ToString();
			break;
		case GSPopupEquip.ItemType.Support:
			textName.text = (primarySlot ? DWEquipmentManager.firstSupportSlot : DWEquipmentManager.secondSupportSlot).ToString();
			locked = !primarySlot && !DWEquipmentManager.IsSecondSupportSlotEnabled();
			break;
		}
		objectLocked.SetActive(locked);
	}

	public void OnClick()
	{
		// The equip popup needs at least one owned support to cycle through.
		if (locked || (itemType == GSPopupEquip.ItemType.Support && GSPopupEquip.GetAvailableSupports().Count == 0))
			return;
		GSPopupEquip popup = GSPopupsManager.instance.GetPopupByType(GSPopup.Type.Equip).GetComponent<GSPopupEquip>();
		popup.Setup(itemType, primarySlot);
		GSPopupsManager.instance.ShowPopup(popup.gameObject);
	}
}
