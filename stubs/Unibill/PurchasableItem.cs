/* Stand-in for a billing service store item: its id, kind and the price text the store would show. */
public class PurchasableItem
{
	public string Id { get; private set; }
	public PurchaseType PurchaseType { get; private set; }
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string id, PurchaseType purchaseType, string localizedPriceString)
	{
		this.Id = id;
		this.PurchaseType = purchaseType;
		this.localizedPriceString = localizedPriceString;
	}
}
