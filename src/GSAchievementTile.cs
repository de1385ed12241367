/*
 * One tier of an achievement in the achievements list: title, goal, progress and reward; the claim
 * button pays an unlocked tier's reward once and updates the menu's alert count.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSAchievementTile : MonoBehaviour
{
	public Achievements.Type type;
	public int tier;
	public Text textTitle;
	public Text textDescription;
	public Text textProgress;
	public Text textReward;
	public Button buttonClaim;
	public GameObject objectClaimed;

	/// <summary>
	/// Start runs after the panel has set type and tier on the new tile.
	/// </summary>
	void Start()
	{
		Refresh();
	}

	private void Refresh()
	{
		Achievement achievement = Achievements.GetByType(type);
		textTitle.text = achievement.title;
		textDescription.text = achievement.GetDescription(tier);
		textProgress.text = Mathf.Min(achievement.GetProgress(), achievement.thresholds[tier]) + "/" + achievement.thresholds[tier];
		textReward.text = achievement.rewards[tier].amountOrId + " " + Lang.instance.rewardNames[(int)achievement.rewards[tier].rewardType];
		buttonClaim.interactable = achievement.IsUnlocked(tier) && !achievement.IsClaimed(tier);
		objectClaimed.SetActive(achievement.IsClaimed(tier));
	}

	public void OnClickClaim()
	{
		Achievements.GetByType(type).Claim(tier);
		Refresh();
		GSMenuManager.instance.RefreshAlerts();
	}
}
