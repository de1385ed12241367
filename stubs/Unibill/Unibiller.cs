/*
 * Stand-in for the billing service (Unibill). No store can be reached here, so it answers unpaid:
 * initiatePurchase buys nothing and never raises onPurchaseComplete. Initialise takes the game's
 * own product ids (each a non-consumable offer, price unknown). Only a test's SimulatePurchase
 * marks an item bought and raises onPurchaseComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Unibiller
{
	private const string NO_PRICE = "N/A";

	private static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
	private static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();

	public static event Action<PurchasableItem> onPurchaseComplete;

	public static bool Initialised { get; private set; }

	public static void Initialise(string[] productIds)
	{
		foreach (string id in productIds)
		{
			if (!items.ContainsKey(id))
			{
				items[id] = new PurchasableItem(id, PurchaseType.NonConsumable, NO_PRICE);
			}
		}
		Initialised = true;
	}

	/// <summary>Null for an id that was not given to Initialise.</summary>
	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		items.TryGetValue(id, out item);
		return item;
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		purchaseCounts.TryGetValue(item.Id, out count);
		return count;
	}

	public static void initiatePurchase(string id, string developerPayload)
	{
		Debug.Log("Purchase of " + id + " not made: no store here");
	}

	/// <summary>For tests only: marks the item bought as a completed store purchase would, and raises onPurchaseComplete.</summary>
	public static void SimulatePurchase(string id)
	{
		PurchasableItem item = GetPurchasableItemById(id);
		purchaseCounts[id] = GetPurchaseCount(item) + 1;
		if (onPurchaseComplete != null)
		{
			onPurchaseComplete(item);
		}
	}
}
