/*
 * Leads a new player through the game one step at a time. The current step is saved; PlayTutorial
 * shows the hint only when asked for that step, over the given target if there is one, and a tap
 * on the hint finishes the step and moves on to the next. A request for the step after the one on
 * screen is kept and shown once that hint is tapped. END means the tutorial is over.
 */
using UnityEngine;

public class GSTutorialController : MonoBehaviour
{
	public enum TutorialStep
	{
		ClickStart,
		ClickSpecialPowerFly,
		ClickSpecialPowerFury,
		ClickSpecialPowerStun,
		ClickNextPanel,
		ClickFinishChapter,
		ClickHideFirstCompleted,
		ClickHideSecondCompleted,
		ClickUpgradeFirstWeapon,
		ClickBuyAmmoCoins,
		ClickAchievements,
		ClickClaimCrystals,
		END
	}

	public static GSTutorialController instance;

	/// <summary>
	/// The hint object; its button calls OnClickHint.
	/// </summary>
	public GameObject hint;

	private TutorialStep currentStep;
	private TutorialStep? keptStep;
	private GameObject keptTarget;

	void Awake()
	{
		instance = this;
		currentStep = (TutorialStep)PlayerPrefs.GetInt("tutorialStep", (int)TutorialStep.ClickStart);
		hint.SetActive(false);
	}

	public void PlayTutorial(TutorialStep step, GameObject target)
	{
		if (step == currentStep + 1 && hint.activeSelf)
		{
			keptStep = step;
			keptTarget = target;
		}
		if (step != currentStep)
			return;

		if (target != null)
			hint.transform.position = target.transform.position;
		hint.SetActive(true);
	}

	public void OnClickHint()
	{
		hint.SetActive(false);
		currentStep++;
		PlayerPrefs.SetInt("tutorialStep", (int)currentStep);
		PlayerPrefs.Save();
		if (keptStep == currentStep)
			PlayTutorial(currentStep, keptTarget);
		keptStep = null;
	}

	public TutorialStep GetCurrentStep()
	{
		return currentStep;
	}

	public bool IsTutorialInProgress()
	{
		return currentStep != TutorialStep.END;
	}

	/// <summary>
	/// True while a hint is on screen.
	/// </summary>
	public bool IsTutorialActive()
	{
		return hint.activeSelf;
	}

	public void HideTutorialElements()
	{
		hint.SetActive(false);
	}
}
