/*
 * A reward: its type and an amount, or for weapons and clothing the id of the item.
 */
[System.Serializable]
public class GSReward
{
	public GSRewardType rewardType;
	public int amountOrId;

	public GSReward(GSRewardType type, int amount)
	{
		rewardType = type;
		amountOrId = amount;
	}
}
