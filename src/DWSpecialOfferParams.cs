/*
 * One paid special offer: its store product id, its index among the offers, the index of its
 * twin offer for players who already have no ads (-1 when none) and what it gives.
 */
public class DWSpecialOfferParams
{
	public string inAppId;
	public int offerIdx;
	public int noAdsTwinIdx;
	public GSReward[] rewards;

	public DWSpecialOfferParams(string inAppId, int offerIdx, int noAdsTwinIdx, params GSReward[] rewards)
	{
		this.inAppId = inAppId;
		this.offerIdx = offerIdx;
		this.noAdsTwinIdx = noAdsTwinIdx;
		this.rewards = rewards;
	}

	public bool GivesNoAds()
	{
		foreach (GSReward reward in rewards) {
			if (reward.rewardType == GSRewardType.NoAds)
				return true;
		}
		return false;
	}
}
