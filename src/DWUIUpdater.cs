/*
 * Tells the UI that amounts changed outside it: bullets make every player info bar pick its ammo
 * row again, skulls (crystals) make the menu recount its alerts, the chest alert among them.
 */
using UnityEngine;

public static class DWUIUpdater
{
	public static void UpdateBullets()
	{
		GSPanelPlayerInfoController[] bars = Object.FindObjectsOfType(typeof(GSPanelPlayerInfoController)) as GSPanelPlayerInfoController[];
		foreach (GSPanelPlayerInfoController bar in bars)
		{
			bar.SetupAmmoIngame(DWEquipmentManager.bulletSlot);
		}
	}

	public static void UpdateSkulls()
	{
		if (GSMenuManager.instance != null)
		{
			GSMenuManager.instance.RefreshAlerts();
		}
	}
}
