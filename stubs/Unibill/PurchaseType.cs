/* Stand-in for the billing service's kinds of store item. */
public enum PurchaseType
{
	NonConsumable
}
