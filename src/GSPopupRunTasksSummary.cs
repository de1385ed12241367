/*
 * Builds the end-of-run summary: stage name, chapter tasks, the chapter's two rewards, and the
 * replay and next buttons. OnEnable runs Setup, which picks a layout for a normal chapter, for
 * survival, or for try mode and the tutorial chapter. During the tutorial's ClickNextPanel step
 * the next button is hidden. After 1.5 seconds TutorialFinishChapter shows it again along with the
 * next tutorial prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSPopupRunTasksSummary : GSPopup
{
	public GSTask[] tasks;
	public Image[] imagesRewards;
	public Text[] textsRewardsAmount;
	public GameObject buttonAgain;
	public GameObject buttonNext;
	public Text textStageName;
	public GameObject objectTickLevelCompleted;
	public GameObject objectLevelCompleted;

	public GSPopupRunTasksSummary()
	{
	}

	void OnEnable()
	{
		this.Setup();
		if (GSTutorialController.instance.GetCurrentStep() == GSTutorialController.TutorialStep.ClickNextPanel)
		{
			// Invoke finds the method by name, so the string must match TutorialFinishChapter.
			base.Invoke("TutorialFinishChapter", 1.5f);
		}
	}

	private void TutorialFinishChapter()
	{
		GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickFinishChapter, this.buttonNext.gameObject);
		this.buttonNext.SetActive(true);
	}

	public void Setup()
	{
		// The tutorial chapter is recognised by this fixed ID; survival has no selected chapter.
		bool isTutorial = DWChapters.selectedChapter != null && DWChapters.selectedChapter.ID == DWChapters.TUTORIAL_ID;
		bool isSurvival = false;
		DWChapter selectedChapter = DWChapters.selectedChapter;
		if (!GameController.instance.survivalMode && !TryModeInfo.tryModeActive && !isTutorial)
		{
			// During this tutorial step the first mission is marked complete before the tasks are
			// set up.
			if (GSTutorialController.instance.GetCurrentStep() == GSTutorialController.TutorialStep.ClickNextPanel)
			{
				DWMission mission = DWMission.GetMissionByID(selectedChapter.GetMissionID(0));
				mission.SetComplete();
			}
			for (int i = 0; i < this.tasks.Length; i++)
			{
				// Task i shows the chapter's i-th mission.
				this.tasks[i].Setup(selectedChapter.GetMissionID(i));
				this.tasks[i].gameObject.SetActive(true);
			}
		}
		else if (GameController.instance.survivalMode)
		{
			isSurvival = true;
			for (int j = 0; j < this.tasks.Length; j++)
			{
				this.tasks[j].gameObject.SetActive(false);
			}
		}
		else if (TryModeInfo.tryModeActive || (PlayerInfo.GetAmmoAmount(DWEquipmentManager.bulletSlot, false) == 0) || ((DWChapters.selectedChapter != null) && isTutorial) || !DWEnergyManager.CanUseEnergy(1))
		{
			for (int k = 0; k < this.tasks.Length; k++)
			{
				this.tasks[k].gameObject.SetActive(false);
			}
		}
		// All reward images are hidden first, and the first two are shown again when a chapter is
		// selected.
		for (int l = 0; l < this.imagesRewards.Length; l++)
		{
			this.imagesRewards[l].gameObject.SetActive(false);
		}
		if (selectedChapter != null)
		{
			this.imagesRewards[0].gameObject.SetActive(true);
			this.imagesRewards[0].overrideSprite = DWIconManager.instance.GetRewardIcon(selectedChapter.GetReward()[0]);
			this.textsRewardsAmount[0].text = string.Empty + selectedChapter.GetReward()[0].amountOrId;
			this.imagesRewards[1].gameObject.SetActive(true);
			this.imagesRewards[1].overrideSprite = DWIconManager.instance.GetRewardIcon(selectedChapter.GetReward()[1]);
			this.textsRewardsAmount[1].text = string.Empty + selectedChapter.GetReward()[1].amountOrId;
		}
		// Replay needs energy for one run and is forced off in try mode or while a tutorial runs;
		// the later checks override the earlier ones.
		this.buttonAgain.SetActive(DWEnergyManager.CanUseEnergy(1));
		if (TryModeInfo.tryModeActive)
		{
			this.buttonAgain.SetActive(false);
		}
		if (GSTutorialController.instance.IsTutorialInProgress())
		{
			this.buttonAgain.SetActive(false);
		}
		if (this.objectLevelCompleted != null)
		{
			this.objectLevelCompleted.SetActive(!isSurvival && !isTutorial);
		}
		if (isSurvival)
		{
			this.textStageName.text = "SURVIVAL";
		}
		else if (isTutorial)
		{
			this.textStageName.text = "TUTORIAL";
		}
		else
		{
			// The safe-zone tick is only updated in this branch.
			this.textStageName.text = selectedChapter.chapterName;
			this.objectTickLevelCompleted.SetActive(selectedChapter.safeZoneReached());
		}
		if (GSTutorialController.instance.GetCurrentStep() == GSTutorialController.TutorialStep.ClickNextPanel)
		{
			this.buttonNext.SetActive(false);
		}
	}
}
