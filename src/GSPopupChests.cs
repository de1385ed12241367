/*
 * Chest popup: Setup shows the price of the chosen chest, and the open button spends that many
 * crystals and awards a random reward of the chest's kind, which is then shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSPopupChests : GSPopup
{
	public Text textPrice;
	public GameObject buttonOpen;
	public Image imageReward;
	public Text textRewardName;
	public Text textRewardAmount;
	private GSTreasureChestType chestType;

	public void Setup(int packId)
	{
		chestType = (GSTreasureChestType)packId;
		textPrice.text = string.Empty + DWShopInfo.treasureChestPriceCrystals[chestType];
		buttonOpen.SetActive(true);
		imageReward.gameObject.SetActive(false);
		textRewardName.text = string.Empty;
		textRewardAmount.text = string.Empty;
	}

	public void OnClickOpen()
	{
		// A refusal raises the no-money popup through PlayerInfo.
		if (!PlayerInfo.TryToSpendSkulls(DWShopInfo.treasureChestPriceCrystals[chestType]))
			return;

		GSReward reward = GSTreasureChestManager.GetRandomReward(chestType);
		PlayerInfo.Award(reward);
		buttonOpen.SetActive(false);
		imageReward.gameObject.SetActive(true);
		imageReward.overrideSprite = DWIconManager.instance.GetRewardIcon(reward);
		textRewardName.text = Lang.instance.rewardNames[(int)reward.rewardType];
		textRewardAmount.text = string.Empty + reward.amountOrId;
		DWUIUpdater.UpdateSkulls();
	}
}
