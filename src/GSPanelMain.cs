/*
 * Main menu panel that shows energy and level. Play either starts the chosen chapter after a
 * character animation or opens the game mode panel when no chapter is chosen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GSPanelMain : MonoBehaviour 
{
	public Text textLevelCounter;
	public Text textEnergyCounter;
	public GameObject[] energyMeterDots;
	public Animator ginnyAnimator;
	public Animator[] tasksAnimators;
	public Animator cameraAnimator;
	private Animator menuAnimator;


	void Start()
	{        
        Refresh();
        // GetComponentInParent also searches this object; DisableButtons uses the animator it
        // finds.
        menuAnimator = gameObject.GetComponentInParent<Animator>();
	}

	void OnEnable()
	{
        Refresh();
		// Checked because the menu manager instance can be null when this panel enables.
		if (GSMenuManager.instance != null)
		{
			GSMenuManager.instance.Refresh();
			GSMenuManager.instance.RefreshAlerts();
		}

        Options.CallEvents();
	}


	void Refresh()
	{
		if (!DWEnergyManager.endlessEnergy)
		{
            // Energy is shown out of a fixed 10, for example 3/10.
            textEnergyCounter.text = string.Empty + DWEnergyManager.energy + "/" + DWEnergyManager.MAX_ENERGY;
		}
		else
		{
			textEnergyCounter.text = "INFINITE";
		}
		 
		// Dot i is lit while i is below energy, so energy 3 lights dots 0 to 2; this also holds in
		// endless mode.
		for (int i = 0; i < energyMeterDots.Length; i++)
		{
			energyMeterDots[i].SetActive((i < DWEnergyManager.energy));
		}

        textLevelCounter.text = string.Empty + PlayerInfo.Level;
	}
	
	IEnumerator PlayAnimationAndStartGame()
	{
        ginnyAnimator.Play("ginny@menu_turn_back");
		yield return new WaitForSeconds(3.5f);
		GSMenuManager.instance.PlayGame();
	}
	
	public void OnClickPlay()
	{
		// Play is ignored while the camera is still returning from customization.
		if (cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("camera_customization_back"))
		{
			return; 
		}

		// -1 means no chapter is chosen. Without energy PlayGame refuses at once with the Low
		// Energy popup and nothing is blocked. Otherwise buttons and the back key stay blocked for
		// the 3.5 s the animation runs before PlayGame, so a second tap cannot start the game twice.
		if (GSMenuManager.instance.GetChosenChapter() != -1)
		{
			if (!DWEnergyManager.CanUseEnergy(1))
			{
				GSMenuManager.instance.PlayGame();
				return;
			}
            GSTutorialController.instance.HideTutorialElements();
			DisableButtons();
			GSMenuManager.instance.hardwareBackButtonBlocked = true;
			StartCoroutine(PlayAnimationAndStartGame());
		}
		else
		{
			GSMenuManager.instance.ShowPanel(GSMenuManager.MenuPanelType.GameMode);
		}
	}

    private void DisableButtons()
    {
        menuAnimator.Play("menu_fade_out");
        foreach (Animator animator in tasksAnimators)
        {
            animator.Play("tasks_FadeOut");
        }
        // Every active Button in the scene is disabled, not only this panel's buttons.
        Button[] buttons = FindObjectsOfType(typeof(Button)) as Button[];
        foreach (Button button in buttons)
        {
            if(button.gameObject.activeInHierarchy)
                button.interactable =false;
        }      
    }
}
