/*
 * Connects the billing service: Init hands it the special offers' product ids, and a completed
 * purchase pays the offer's rewards and saves "<id>.purchased" = 1.
 */
using UnityEngine;

public static class DWPurchaseManager
{
	public static void Init()
	{
		string[] ids = new string[DWSpecialOfferManager.offers.Length];
		for (int i = 0; i < ids.Length; i++)
			ids[i] = DWSpecialOfferManager.offers[i].inAppId;
		Unibiller.onPurchaseComplete -= OnPurchaseComplete;
		Unibiller.onPurchaseComplete += OnPurchaseComplete;
		Unibiller.Initialise(ids);
	}

	static void OnPurchaseComplete(PurchasableItem item)
	{
		HandleOnPurchaseCompleteEvent(item.Id);
	}

	public static void HandleOnPurchaseCompleteEvent(string inAppId)
	{
		foreach (DWSpecialOfferParams offer in DWSpecialOfferManager.offers) {
			if (offer.inAppId != inAppId)
				continue;
			foreach (GSReward reward in offer.rewards)
				PlayerInfo.Award(reward);
		}
		PlayerPrefs.SetInt(inAppId + ".purchased", 1);
		PlayerPrefs.Save();
	}
}
