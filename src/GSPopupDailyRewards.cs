/*
 * Shows a seven-day login reward strip whose whole state comes from CSDailyRewardManager. Each time
 * the popup is enabled, and again after a claim, Refresh reloads the manager and disables every
 * day button. It then enables and highlights only the day that can be claimed, or shows the exit
 * button when none can, and ticks the days already taken.
 */
using UnityEngine.UI;
using UnityEngine;

public class GSPopupDailyRewards: GSPopup {

	public Button[] daysButtons;
	public Text[] daysTexts;
	public GameObject[] claimedImage;
	public GameObject regularHighlight;
	public GameObject day7Highlight;
	public GameObject exitButton;
	public GameObject claimText;
	private int currentReward;
	private int lastReward;
	private Color disabledImageColor;
	private Color disabledTextColor;
	private Color enabledTextColor;

	public GSPopupDailyRewards()
	{
	}

	/// <summary>
	/// The colors are assigned before Refresh because Refresh reads them.
	/// </summary>
	void OnEnable()
	{
		this.disabledImageColor = new Color(0.29411766f, 0.29411766f, 0.29411766f);
		this.disabledTextColor = new Color(0f, 0.38039216f, 0.43529412f);
		this.enabledTextColor = new Color(0f, 0.7647059f, 0.8745098f);
		this.Refresh();
	}

	public void ClaimReward()
	{
		CSDailyRewardManager.instance.ClaimReward();
		this.Refresh();
	}

	public bool CanObtainReward()
	{
		// True only while a tier is pending and fewer than seven tiers have been taken.
		return (CSDailyRewardManager.instance.GetCurrentRewardTier() > 0) && (CSDailyRewardManager.instance.GetLastRewardTier() < 7);
	}

	private void Refresh()
	{
		CSDailyRewardManager.instance.Load();
		this.currentReward = CSDailyRewardManager.instance.GetCurrentRewardTier();
		// Tier 0 means nothing is waiting, so progress comes from the last claimed tier; otherwise
		// tier N means N-1 days were taken, e.g. tier 3 gives lastReward 2.
		if (this.currentReward == 0)
		{
			this.lastReward = CSDailyRewardManager.instance.GetLastRewardTier();
		}
		else
		{
			this.lastReward = this.currentReward - 1;
		}
		for (int i = 0; i < this.daysButtons.Length; i++)
		{
			this.daysButtons[i].interactable = false;
			this.daysTexts[i].color = this.disabledTextColor;
		}
		this.regularHighlight.SetActive(false);
		this.day7Highlight.SetActive(false);
		this.exitButton.SetActive(false);
		this.claimText.SetActive(false);
		if ((this.currentReward != 0) && (this.currentReward != this.lastReward))
		{
			this.daysButtons[this.currentReward - 1].interactable = true;
			this.daysTexts[this.currentReward - 1].color = this.enabledTextColor;
			if (this.currentReward == 7)
			{
				this.day7Highlight.SetActive(true);
			}
			else
			{
				this.regularHighlight.transform.position = this.daysButtons[this.currentReward - 1].transform.position;
				this.regularHighlight.SetActive(true);
			}
			this.claimText.SetActive(true);
		}
		else
		{
			this.exitButton.SetActive(true);
		}
		// Claimed marks are switched on for indexes below lastReward, e.g. 0 and 1 when it is 2;
		// they are never switched off here.
		if (this.lastReward < 0)
		{
			return;
		}
		for (int j = 0; j < this.lastReward; j++)
		{
			this.claimedImage[j].SetActive(true);
		}
	}
}
