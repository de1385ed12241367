/*
 * Drives the equipment screen. Whenever it is enabled or shown, it applies pending weapon and
 * powerup upgrades and re-inits every item view. The second weapon and support slots can be
 * unlocked permanently for 500 skulls, or for a limited time after a rewarded video. While
 * enabled, it listens for the video-shown event, which sets the flag that GiveReward waits on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class GSPanelEquipment : DWMenuPane
{
    public DWItemView[] equipmentItemViews;

    bool rewardAvaiable = false;

    public override void HardwareBackAction()
    {
	}

    private void OnEnable()
    {
        // Subscribed on enable and removed on disable, so only a video shown while the panel is
        // enabled sets the flag.
        MoPubManager.onRewardedVideoShownEvent += EnableReward;
        Setup();
    }

    private void OnDisable()
    {
        MoPubManager.onRewardedVideoShownEvent -= EnableReward;
    }

    void EnableReward(string reward)
    {
        rewardAvaiable = true;
    }

    public override void Show()
    {
        base.Show();

        Setup();
    }

    public void Setup()
    {
        PlayerInfo.CheckPendingPowerupUpgrades(false);
        PlayerInfo.CheckPendingWeaponUpgrades(false);

        for (int i = 0; i < equipmentItemViews.Length; i++)
        {
            equipmentItemViews[i].Init();
        }
    }

    public void PlayClick()
    {
        if (GSMenuManager.instance.GetChosenChapter() != -1)
            GSMenuManager.instance.PlayGame();
        else
            GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.GameMode);
    }
    
    public void UnlockSecondWepClick()
    {
        // The slot is enabled and saved only when the 500 skulls were actually spent; Setup then
        // redraws the views with the new slot.
        if(PlayerInfo.TryToSpendSkulls(500))
        {
            DWEquipmentManager.EnableSecondWeaponSlot();
            DWEquipmentManager.Save();

            Setup();
        }
    }

    public void UnlockSecondSupportSlot()
    {                
        if(PlayerInfo.TryToSpendSkulls(500))
        {
            DWEquipmentManager.EnableSecondSupportSlot();
            DWEquipmentManager.Save();

            Setup();
        }
    }

    /// <summary>
    /// The int argument selects the slot in GiveReward: 0 for weapon, 1 for support.
    /// </summary>
    void DailyUnlock2ndWeaponClick()
    {
        StopCoroutine("GiveReward");
        StartCoroutine("GiveReward", 0);
    }

    void DailyUnlock2ndSupportClick()
    {
        StopCoroutine("GiveReward");
        StartCoroutine("GiveReward", 1);
    }    

	/// <summary>
	/// Shows a video and yields every frame until EnableReward sets rewardAvaiable. It then opens
	/// the chosen slot for 1440 * 60 = 86400 units and clears the flag, so the next video must
	/// raise it again. After half a second, Show refreshes the panel.
	/// </summary>
	System.Collections.IEnumerator GiveReward(int type)
    {
        AdManager.ShowVideo(false);

        while (!rewardAvaiable)
        {
            yield return null;
        }

        switch (type)
        {
            case 0:
                DWEquipmentManager.TimedEnableSecondWeaponSlot(1440 * 60);
                rewardAvaiable = false;
                break;
            case 1:
                DWEquipmentManager.TimedEnableSecondSupportSlot(1440 * 60);
                rewardAvaiable = false;
                break;
        }

        yield return new WaitForSeconds(0.5f);

        Show();
    }
}
