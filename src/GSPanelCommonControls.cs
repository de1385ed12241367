/*
 * Controls the buttons shared by all menu panels: back, free gold and special offers.
 * GSMenuManager.ShowPanel sets their visibility for each panel, and GoBack provides the back
 * button's navigation. Update keeps the special-offers button hidden on Shop and starts the
 * achievements tutorial step once its conditions hold.
 */
using UnityEngine;
using System.Collections;

public class GSPanelCommonControls : MonoBehaviour
{
    public GameObject objectButtonBack;
    public GameObject objectButtonFreeGold;
    public GameObject objectAdditionalButtons;

    public GameObject objectButtonSpecialOffers;
    /// <summary>
    /// Indexed by MenuPanelType; entries not set in InitIfNeeded, such as Comic, stay false.
    /// </summary>
    private bool[] buttonSpecialOffersEnabled;

    private bool initialized = false;

    /// <summary>
    /// Builds the table lazily on first use, so it exists whenever GSMenuManager asks for it,
    /// whatever order components start in.
    /// </summary>
    public void InitIfNeeded() {
        if (initialized) {
            return;
        }

        initialized = true;
        // The 15 slots cover all 11 MenuPanelType values before END.
        buttonSpecialOffersEnabled = new bool[15];
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Main] = true;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Settings] = true;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Achievements] = true;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.FreeGold] = false;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Equipment] = false;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Shop] = false;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Tasks] = false;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.GameMode] = false;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Map] = false;
        buttonSpecialOffersEnabled[(int)GSMenuManager.MenuPanelType.Chests] = false;
    }

    public void SetButtonBackActive(bool value) {
        objectButtonBack.SetActive(value);
    }

    public void SetSpecialOffersButtonVisibilityForPanel(GSMenuManager.MenuPanelType type) {
        InitIfNeeded();
        objectButtonSpecialOffers.SetActive(buttonSpecialOffersEnabled[(int)type]);
    }

    public void SetFreeGoldButtonVisibility(bool value) {
        objectButtonFreeGold.SetActive(value);
    }

    /// <summary>
    /// Map goes back to GameMode. Main with a chosen chapter, which is the Tasks view, clears the
    /// chapter and returns to Map. Every other panel returns to Main.
    /// </summary>
    public void GoBack () 
	{
		if (GSMenuManager.instance.GetActivePanel() == GSMenuManager.MenuPanelType.Map) {
			GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.GameMode);
			return;
		}
		if (GSMenuManager.instance.GetActivePanel() == GSMenuManager.MenuPanelType.Main && GSMenuManager.instance.GetChosenChapter() != -1) {
			GSMenuManager.instance.ClearSelectedStage();
			GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.Map);
			return;
		}
		
		GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.Main);
    }


    bool achievementsTutorialStepDone = false;

    void Update()
    {
        // Forces the special-offers button off every frame while Shop is active, whatever turned
        // it on.
        if (GSMenuManager.instance.GetActivePanel() == GSMenuManager.MenuPanelType.Shop)
        {
            if (objectButtonSpecialOffers.activeInHierarchy)
            {
                objectButtonSpecialOffers.SetActive(false);
            }
        }

        // Fires when the tutorial is at ClickAchievements, no step is playing, and the free-gold
        // button is hidden, which ShowPanel does when Main opens with a chosen chapter. The flag
        // limits this to once per component lifetime.
        if (GSTutorialController.instance.GetCurrentStep() == GSTutorialController.TutorialStep.ClickAchievements
            && !GSTutorialController.instance.IsTutorialActive()
            && !objectButtonFreeGold.activeInHierarchy
            && !achievementsTutorialStepDone)
        {
            achievementsTutorialStepDone = true;
            StartCoroutine(PlayTutorialStep());
        }
    }

    /// <summary>
    /// Waits 0.1 seconds before playing the step.
    /// </summary>
    IEnumerator PlayTutorialStep()
    {
        yield return new WaitForSeconds(0.1f);

        GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickAchievements, null);
    }
}
