/*
 * Offers two ways out when the player lacks currency: a rewarded video that grants 100 diamonds,
 * or a jump to the premium shop. The reward handler listens to MoPub's video-shown event only
 * while the popup is enabled. Update relabels the video button every frame from the connection and
 * ad state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GSPopupNoMoney : GSPopup
{
	public GSPanelShop shop;
	public Text tapHereText;

	public GSPopupNoMoney()
	{
	}

	void OnEnable()
	{
		MoPubManager.onRewardedVideoShownEvent += new Action<string>(this.ReciveReward);
	}

	void OnDisable()
	{
		// Removing a new delegate to the same method detaches the one added in OnEnable.
		MoPubManager.onRewardedVideoShownEvent -= new Action<string>(this.ReciveReward);
	}

	private void Update()
	{
		if (Device.IsConnected())
		{
			// Label priority: no connection first, then ready and allowed, then not allowed
			// (WAIT), else no video.
			if (AdManager.isVideoReady() && AdManager.AllowedToWatchVideo())
			{
				this.tapHereText.text = "TAP HERE";
			}
			else if (!AdManager.AllowedToWatchVideo())
			{
				this.tapHereText.text = "WAIT";
			}
			else
			{
				this.tapHereText.text = "NO VIDEO";
			}
		}
		else
		{
			this.tapHereText.text = "NO CONNECTION";
		}
	}

	public void OnVideoClick()
	{
		if (AdManager.isVideoReady() && Device.IsConnected() && AdManager.AllowedToWatchVideo())
		{
			AdManager.ShowVideo(true);
		}
	}

	private void ReciveReward(string msg)
	{
		PlayerInfo.AddDiamonds(100);
		PlayerInfo.Save();
		DWUIUpdater.UpdateSkulls();
	}

	public void OnShopClick()
	{
		GSPopupsManager.instance.HideAllPopups();
		if ((shop != null))
		{
			this.shop.SetLaunchSection(GSPanelShop.ShopMenuSection.Premium);
		}
		GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.Shop);
	}
}
