/*
 * Fills a level-complete popup with the first two rewards of a chapter and requests two tutorial
 * steps whenever it appears.
 */
using UnityEngine.UI;

public class GSPopupLevelCompleted : GSPopup
{
	public Image imageReward1;
	public Image imageReward2;
	public Text textReward1Name;
	public Text textReward2Name;
	public Text textReward1Amount;
	public Text textReward2Amount;

	public GSPopupLevelCompleted()
	{
	}

	public void Setup(DWChapter chapter)
	{
		// The chapter must supply at least two rewards; each amountOrId is printed as a plain
		// number.
		GSReward rewardInfo = chapter.GetReward()[0];
		GSReward rewardInfo2 = chapter.GetReward()[1];
		this.imageReward1.overrideSprite = DWIconManager.instance.GetRewardIcon(rewardInfo);
		this.imageReward2.overrideSprite = DWIconManager.instance.GetRewardIcon(rewardInfo2);
		this.textReward1Name.text = Lang.instance.rewardNames[(int)rewardInfo.rewardType];
		this.textReward2Name.text = Lang.instance.rewardNames[(int)rewardInfo2.rewardType];
		this.textReward1Amount.text = string.Empty + rewardInfo.amountOrId;
		this.textReward2Amount.text = string.Empty + rewardInfo2.amountOrId;
	}

	void OnEnable()
	{
		// Both steps are requested every time the popup is enabled.
		GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickHideFirstCompleted, null);
		GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickHideSecondCompleted, null);
	}
}
