/*
 * The special offers. An offer that gives no ads has a twin for players who have no ads already,
 * with crystals instead; GetSpecialOfferSkulls gives, for an index, the one of the two that this
 * player is offered, so the offers popup skips the other.
 */
public class DWSpecialOfferManager
{
	public static readonly DWSpecialOfferManager instance = new DWSpecialOfferManager();

	public static readonly DWSpecialOfferParams[] offers = {
		new DWSpecialOfferParams("offer.starter", 0, 1, new GSReward(GSRewardType.Coins, 5000), new GSReward(GSRewardType.Crystals, 100), new GSReward(GSRewardType.NoAds, 1)),
		new DWSpecialOfferParams("offer.starter.crystals", 1, 0, new GSReward(GSRewardType.Coins, 5000), new GSReward(GSRewardType.Crystals, 200)),
		new DWSpecialOfferParams("offer.arsenal", 2, -1, new GSReward(GSRewardType.Weapon, (int)WeaponType.Blaster), new GSReward(GSRewardType.BulletsPiercing, 1000), new GSReward(GSRewardType.Crystals, 50)),
		new DWSpecialOfferParams("offer.gold", 3, -1, new GSReward(GSRewardType.Clothing, (int)ClothingType.Gold), new GSReward(GSRewardType.NoOverheating, 1), new GSReward(GSRewardType.Coins, 10000))
	};

	public DWSpecialOfferParams GetSpecialOffer(int index)
	{
		return offers[index];
	}

	public DWSpecialOfferParams GetSpecialOfferSkulls(int index)
	{
		DWSpecialOfferParams offer = offers[index];
		if (offer.noAdsTwinIdx >= 0 && offer.GivesNoAds() == PlayerInfo.noAds)
			return offers[offer.noAdsTwinIdx];
		return offer;
	}
}
