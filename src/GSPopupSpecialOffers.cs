/*
 * Pages through paid special offers and sells the shown one through Unibill. OnEnable starts at
 * offer 0 and hides the button that opens this popup until it closes. SetupCurrentOffer redraws
 * the title, reward icons, an optional skin preview and the price for currentOffer. The arrow
 * handlers move to the next index that GetSpecialOfferSkulls maps back to itself, and OnClickBuy
 * buys or redelivers that offer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSPopupSpecialOffers : GSPopup
{
	public GSSpecialOfferRewardIcon[] rewardIcons;
	public Text textTitle;
	public Text textSubtitle;
	public Image[] imagesSkins;
	public Text textMainRewardName;
	public GameObject objectSkinLabel;
	public Text priceText;
	public GameObject buttonSpecialOffers;
	public GameObject buttonBuy;
	private int currentOffer;

	public GSPopupSpecialOffers()
	{
	}

	void OnEnable()
	{
		this.currentOffer = 0;
		this.buttonSpecialOffers.SetActive(false);
		this.SetupCurrentOffer();
	}

	void OnDisable()
	{
		this.buttonSpecialOffers.SetActive(true);
	}

	private void SetupCurrentOffer()
	{
		// This store item, looked up through GetSpecialOffer, is used only for the purchased
		// check; the price and the purchase use GetSpecialOfferSkulls.
		PurchasableItem purchasableItemById = Unibiller.GetPurchasableItemById(DWSpecialOfferManager.instance.GetSpecialOffer(this.currentOffer).inAppId);
		DWSpecialOfferParams offerParams = DWSpecialOfferManager.offers[this.currentOffer];
		this.textTitle.text = Lang.instance.no_money_special_offer_subtitles[this.currentOffer];
		this.textSubtitle.text = Lang.instance.no_money_special_offer_descr[this.currentOffer];
		for (int i = 0; i < this.rewardIcons.Length; i++)
		{
			this.rewardIcons[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.imagesSkins.Length; j++)
		{
			if (this.imagesSkins[j] != null)
			{
				this.imagesSkins[j].gameObject.SetActive(false);
			}
		}
		this.objectSkinLabel.SetActive(false);
		this.buttonBuy.SetActive(true);
		// Rewards beyond the number of icons are dropped.
		for (int k = 0; k < offerParams.rewards.Length; k++)
		{
			if (k >= this.rewardIcons.Length)
			{
				break;
			}
			GSReward reward = offerParams.rewards[k];
			GSSpecialOfferRewardIcon rewardIcon = this.rewardIcons[k];
			// A clothing reward shows the skin image at index amountOrId instead of an icon and
			// sets the main reward name.
			if (reward.rewardType == GSRewardType.Clothing)
			{
				rewardIcon.gameObject.SetActive(false);
				this.imagesSkins[reward.amountOrId].gameObject.SetActive(true);
				this.objectSkinLabel.SetActive(true);
				this.textMainRewardName.text = Lang.instance.clothingNames[reward.amountOrId];
			}
			else
			{
				rewardIcon.gameObject.SetActive(true);
				rewardIcon.imageIcon.overrideSprite = DWIconManager.instance.GetRewardGraphic(reward);
				string label = string.Empty;
				if (reward.rewardType == GSRewardType.Weapon)
				{
					label = Lang.instance.weaponNames[reward.amountOrId];
				}
				else
				{
					// Counts above one get a prefix, e.g. amount 500 gives "500X" and a line break
					// before the reward name.
					if (reward.amountOrId > 1)
					{
						label += reward.amountOrId + "X\n";
					}
					label += Lang.instance.rewardNames[(int)reward.rewardType];
				}
				rewardIcon.textName.text = label;
				// These two types hide the name container, which also leaves their icon out of the
				// numbering below.
				if ((reward.rewardType == GSRewardType.NoAds) || (reward.rewardType == GSRewardType.NoOverheating))
				{
					rewardIcon.containerRewardName.SetActive(false);
				}
				else
				{
					rewardIcon.containerRewardName.SetActive(true);
				}
				if (Unibiller.Initialised)
				{
					this.priceText.text = Unibiller.GetPurchasableItemById(DWSpecialOfferManager.instance.GetSpecialOfferSkulls(this.currentOffer).inAppId).localizedPriceString;
				}
			}
			// A stored purchased flag of 1 for this store id hides the buy button.
			if (PlayerPrefs.GetInt(purchasableItemById.Id + ".purchased") == 1)
			{
				this.buttonBuy.SetActive(false);
			}
		}
		// Numbering starts at "02" from icon 1 and counts only icons whose name container is
		// active in the hierarchy, so hidden icons are skipped. E.g. if icons 1, 2 and 4 are
		// visible they get 02, 03 and 04.
		int idNumber = 2;
		if (offerParams.rewards.Length <= 4)
		{
			for (int l = 1; l < this.rewardIcons.Length; l++)
			{
				if (this.rewardIcons[l].containerRewardName.activeInHierarchy)
				{
					this.rewardIcons[l].textId.text = "0" + idNumber;
					idNumber++;
				}
			}
		}
		else
		{
			// With more than four rewards, icons 3 and 4 swap places in the numbering order; this
			// needs at least six icons.
			GSSpecialOfferRewardIcon[] orderedIcons = new GSSpecialOfferRewardIcon[this.rewardIcons.Length];
			orderedIcons[0] = this.rewardIcons[0];
			orderedIcons[1] = this.rewardIcons[1];
			orderedIcons[2] = this.rewardIcons[2];
			orderedIcons[3] = this.rewardIcons[4];
			orderedIcons[4] = this.rewardIcons[3];
			orderedIcons[5] = this.rewardIcons[5];
			for (int m = 1; m < orderedIcons.Length; m++)
			{
				if (orderedIcons[m].containerRewardName.activeInHierarchy)
				{
					orderedIcons[m].textId.text = "0" + idNumber;
					idNumber++;
				}
			}
		}
		// The id labels of every icon a reward can occupy are then hidden.
		for (int n = 0; n < offerParams.rewards.Length && n < this.rewardIcons.Length; n++)
		{
			this.rewardIcons[n].textId.gameObject.SetActive(false);
		}
	}

	public void OnClickLeft()
	{
		int offerCount = DWSpecialOfferManager.offers.Length;
		// Steps left with wraparound until an index maps to itself; at least one index must do so,
		// or the loop never ends.
		for (;;)
		{
			this.currentOffer--;
			if (this.currentOffer < 0)
			{
				this.currentOffer = offerCount - 1;
			}
			int offerIdx = DWSpecialOfferManager.instance.GetSpecialOfferSkulls(this.currentOffer).offerIdx;
			if (this.currentOffer == offerIdx)
			{
				break;
			}
		}
		this.SetupCurrentOffer();
	}

	public void OnClickRight()
	{
		int offerCount = DWSpecialOfferManager.offers.Length;
		for (;;)
		{
			this.currentOffer++;
			if (this.currentOffer >= offerCount)
			{
				this.currentOffer = 0;
			}
			int offerIdx = DWSpecialOfferManager.instance.GetSpecialOfferSkulls(this.currentOffer).offerIdx;
			if (this.currentOffer == offerIdx)
			{
				break;
			}
		}
		this.SetupCurrentOffer();
	}

	public void OnClickBuy()
	{
		if (!Unibiller.Initialised)
		{
			return;
		}
		string inAppId = DWSpecialOfferManager.instance.GetSpecialOfferSkulls(this.currentOffer).inAppId;
		PurchasableItem purchasableItemById = Unibiller.GetPurchasableItemById(inAppId);
		// An already owned non-consumable is redelivered through the purchase-complete handler
		// instead of being bought again.
		if ((purchasableItemById.PurchaseType == PurchaseType.NonConsumable) && (Unibiller.GetPurchaseCount(purchasableItemById) > 0))
		{
			DWPurchaseManager.HandleOnPurchaseCompleteEvent(inAppId);
		}
		else
		{
			Unibiller.initiatePurchase(inAppId, string.Empty);
		}
	}
}
