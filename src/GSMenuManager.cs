/*
 * Runs the main menu scene. On load it initializes player, equipment, chapter and purchase data,
 * pays out rewards for completed stages, and opens the launch panel along with one-shot popups,
 * the comic and the first tutorial step. ShowPanel is the single switch between screens: it
 * activates one entry of menuPanels by its MenuPanelType index and sets the shared back, free-gold
 * and special-offer buttons for that screen. Static fields such as panelAtLaunch, showRater and
 * showLevelUpRewards let other scenes request what the menu shows next, and the static instance
 * gives panels access to this manager and its popupsManager. PlayGame and PlaySurvival spend
 * energy and then hand off to the Loader scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GSMenuManager : MonoBehaviour
{
    /// <summary>
    /// Values double as indices into menuPanels and into GSPanelCommonControls' visibility table,
    /// so the Inspector array must follow this order; END is the count, not a screen.
    /// </summary>
    [System.Serializable]
    public enum MenuPanelType {
        Main=0,
        Settings,
        Achievements,
        FreeGold,
		Equipment,
        Shop,
        Tasks,
        GameMode,
        Map,
        Chests,
        Comic,
        END
    }
    /// <summary>
    /// Read once in Start and then reset to Main, so a value set before the menu loads applies to
    /// that one load only.
    /// </summary>
    public static MenuPanelType panelAtLaunch = MenuPanelType.Main;
    /// <summary>
    /// One-shot request from another scene, cleared only when the rate popup is actually shown; a
    /// load that happens mid-tutorial leaves it set for a later load.
    /// </summary>
    public static bool showRater;
    public static bool showLevelUpRewards;

    
    public static GSMenuManager instance = null;
    public GSPopupsManager		popupsManager;
    public GSTutorialController tutorialController;

    public GSPanelCommonControls panelCommonControls;
    public GSMenuPanel[]		 menuPanels;
    public GameObject			 panelLoader;
    public GSPopupLevelCompleted popupLevelCompleted;
    public GSPopupSpecialOffers popupSpecialOffers;
    
    public GSAlertCounter		 alertCounterLeaderboards, alertCounterAchievements;
    public GameObject					 alertShop,alertEquipment, alertChests;

    public GSRobotModelController	robotModelController;
    /// <summary>
    /// Only lastPlayerCrystals is read in this class, as the lower bound for the chest alert.
    /// </summary>
    int lastPlayerLevel = 0, lastPlayerCoins = 0, lastPlayerCrystals = 0;

    /// <summary>
    /// The value -1 means no chapter is chosen; ShowPanel(Main) and GSPanelCommonControls.GoBack
    /// both branch on this sentinel.
    /// </summary>
    private int chosenChapter = -1;

	public GameObject backgroundScene;

	public Camera cameraMain,cameraStory;

	public Text textGameVersion;
	public bool hardwareBackButtonBlocked = false;

    /// <summary>
    /// Saved data is loaded before Refresh so the alert checks read current equipment, chapter and
    /// shop state. Awake runs before any Start, so other components can use instance in their own
    /// Start.
    /// </summary>
    void Awake () {
		instance = this;

        DWEquipmentManager.Load();

        PlayerInfo.RecheckSupports();
        Global.Init();

		DWChapters.Load();
		PlayerInfo.CheckPendingWeaponUpgrades(true);		
		PlayerInfo.CheckPendingPowerupUpgrades(true);
		DWPurchaseManager.Init();
		instance = this;
        if (robotModelController != null) {
            robotModelController.Setup();
        }
		textGameVersion.text = "v" + Application.version;
		Refresh();
	}

    void Start () {
		Refresh();
        Achievements.RefreshTiers();
        // Runs before ShowPanel so rewards for completed stages are granted, and their popups
        // opened, before the launch screen appears.
        CheckStageRewards();
        DWRaterManager.TryRate();
        // Removed again in OnDisable, so the No Money popup only follows spending failures while
        // this menu is enabled.
        PlayerInfo.InsufficientCurrenciesEvent += ShowNoMoneyPopup;

        ShowPanel(panelAtLaunch);

		panelAtLaunch = MenuPanelType.Main;

        if (showRater && !GSTutorialController.instance.IsTutorialInProgress()) {
            showRater = false;
            popupsManager.ShowPopup(GSPopup.Type.RateUs);
        }

        if (showLevelUpRewards) {
            showLevelUpRewards = false;
            // The flag is set on the popup before it is shown, so it opens in rewards mode for the
            // gained level.
            GSPopupLevelUp popup = popupsManager.GetPopupByType(GSPopup.Type.LevelUp).GetComponent<GSPopupLevelUp>();
            popup.showRewardsForGainedLevel = true;
            popupsManager.ShowPopup(GSPopup.Type.LevelUp);
        }

        ShowComic();
	}
	
    private void OnDisable () {
        PlayerInfo.InsufficientCurrenciesEvent -= ShowNoMoneyPopup;
    }

    /// <summary>
    /// Opens the Comic panel when the saved comicSeen value is 1, which is also the default when
    /// nothing is saved, then starts waiting for the comic to finish.
    /// </summary>
    private void ShowComic() {
        if (PlayerPrefs.GetInt("comicSeen", 1) == 1) {
            ShowPanel(MenuPanelType.Comic);
        }

        StartCoroutine(ShowTutorial());
    }

    /// <summary>
    /// Polls Comic.seen once per frame and only then plays the ClickStart tutorial step, so that
    /// step never starts before the comic is done.
    /// </summary>
    System.Collections.IEnumerator ShowTutorial() {
        while (!Comic.seen) {
            yield return null;
        }

        instance.tutorialController.PlayTutorial(GSTutorialController.TutorialStep.ClickStart, null);
    }

    /// <summary>
    /// Skipped while the tutorial runs; otherwise the popup's own CanObtainReward decides. It is
    /// called each time the Main panel opens.
    /// </summary>
    private void CheckDailyRewardState() {
        if (GSTutorialController.instance.IsTutorialInProgress()) {
            return;
        }

        GSPopupDailyRewards pop = popupsManager.GetPopupByType(GSPopup.Type.DailyRewards).GetComponent<GSPopupDailyRewards>();
        if (pop.CanObtainReward()) {
            popupsManager.ShowPopup(GSPopup.Type.DailyRewards);
        }
    }

    /// <summary>
    /// Hides the shop and equipment alerts before RefreshAlerts, which can only switch the shop
    /// alert on; calling RefreshAlerts alone never clears it.
    /// </summary>
    public void Refresh () {
		alertShop.SetActive(false);
		alertEquipment.SetActive(false);
		RefreshAlerts();
	}

	/// <summary>
	/// Activates exactly one panel. For Map (index 8), only menuPanels[8] stays on. Requires
	/// menuPanels to hold at least END entries in enum order.
	/// </summary>
	public void ShowPanel(MenuPanelType panelType){
		AnalyticsManager.LogAnalyticsActionScreen(panelType);

		for (int i=0;i<(int)MenuPanelType.END;i++){
			menuPanels[i].gameObject.SetActive(i == (int)panelType);
		}
        panelCommonControls.SetSpecialOffersButtonVisibilityForPanel(panelType);

        if (backgroundScene != null) {
            // The 3D background is hidden for Map and GameMode and shown for every other panel.
            backgroundScene.SetActive(panelType != MenuPanelType.Map && panelType != MenuPanelType.GameMode);
        }

        panelCommonControls.SetButtonBackActive(true);
        panelCommonControls.SetFreeGoldButtonVisibility(true);

        switch (panelType) {
            case MenuPanelType.Main: {
                // With a chapter chosen, Main opens with the Tasks panel on top: the back button
                // is on, free gold is hidden and special offers follow the Tasks setting.
                // GetActivePanel still reports Main, because it returns the lowest active index.
                panelCommonControls.SetButtonBackActive(chosenChapter != -1);
                if (chosenChapter != -1) {
                    GSPanelTasks pan = menuPanels[(int)MenuPanelType.Tasks].GetComponent<GSPanelTasks>();
                    panelCommonControls.SetSpecialOffersButtonVisibilityForPanel(MenuPanelType.Tasks);
                    panelCommonControls.SetFreeGoldButtonVisibility(false);
                    pan.Setup();
                    pan.gameObject.SetActive(true);
                }
                CheckDailyRewardState();
                break;
            }

            case MenuPanelType.Map: {
                TryShowingSpecialOffers();
                break;
            }

            default: {
                break;
            }
        }

		// Opening Chests recomputes all alerts, including the chest alert.
		if (panelType == MenuPanelType.Chests) {
			Refresh();
		}
	}

    /// <summary>
    /// Returns the first active panel in array order, or END when none is active.
    /// </summary>
    public MenuPanelType GetActivePanel() {
        for (int i = 0; i < menuPanels.Length; i++) {
            if (menuPanels[i].gameObject.activeInHierarchy) {
                return (MenuPanelType)i;
            }
        }

        return MenuPanelType.END;
    }

    public GSMenuPanel GetPanel(MenuPanelType type) {
        return menuPanels[(int)type];
    }

    public void ShowPanel(GSMenuPanel panel) {
        for (int i = 0; i < menuPanels.Length; i++) {
            if (panel == menuPanels[i]) {
                ShowPanel((MenuPanelType)i);
                return;
            }
        }
    }

    /// <summary>
    /// Keeps the local id and DWChapters.selectedChapter in step; ClearSelectedStage resets both.
    /// </summary>
    public void SelectStage(int stage) {
        chosenChapter = stage;
        DWChapters.selectedChapter = DWChapters.GetChapterById(chosenChapter);
    }

    public void ClearSelectedStage() {
        chosenChapter = -1;
        DWChapters.selectedChapter = null;
    }

    public int GetChosenChapter() {
        return chosenChapter;
    }

	/// <summary>
	/// Grants the rewards of every completed stage whose reward is not yet claimed. The popup and
	/// the claimed mark happen only when the active scene is named Menu.
	/// </summary>
	public void CheckStageRewards(){
		foreach (DWChapter stage in DWChapters.GetAllChapters()){
			
			if (stage.isRewardClaimed()){
				continue;
			}
			
			if (stage.isCompleted()){
			
				bool first, second, third;
				stage.GetMissionStatus(out first, out second, out third);
				
				foreach (GSReward reward in stage.GetReward()){
					PlayerInfo.Award(reward);
				}

                if (SceneManager.GetActiveScene().name.Equals("Menu")) {
                    popupLevelCompleted.Setup(stage);
                    popupsManager.ShowPopup(popupLevelCompleted.gameObject);
                    stage.SetClaimedReward();
                }
			}
		}
	}

    /// <summary>
    /// Energy is spent first. If TryUseEnergy fails, nothing else changes and the Low Energy popup
    /// opens. The target scene name is stored in DWGameLoader.levelToLoad before switching to the
    /// Loader scene.
    /// </summary>
    public void PlayGame() {
        if (!DWEnergyManager.TryUseEnergy(1)) {
            popupsManager.ShowPopup(GSPopup.Type.LowEnergy);
            return;
        }
        PlayerInfo.CheckPendingWeaponUpgrades(false);
        PlayerInfo.CheckPendingPowerupUpgrades(false);
        
        DWGameLoader.levelToLoad = "Game";
		panelLoader.SetActive(true);
		QualitySettings.shadowDistance = 100f;
		SceneManager.LoadScene("Loader");
    }

    /// <summary>
    /// Checks run in the order level, ammo, energy, so energy is spent only after level 5 and ammo
    /// in the bullet slot are confirmed. Clearing selectedChapter starts the game without a
    /// chapter.
    /// </summary>
    public void PlaySurvival() {
		if (PlayerInfo.Level < 5) {
			popupsManager.ShowInfoPopup(Lang.instance.level_too_low,Lang.instance.cant_play_level_too_low, null, null);
			return;
		}
        if (PlayerInfo.GetAmmoAmount(DWEquipmentManager.bulletSlot, false) == 0) {
            popupsManager.ShowInfoPopup(Lang.instance.no_ammo_txt, Lang.instance.cant_play_no_ammo, null, null);
            return;
        }

        if (!DWEnergyManager.TryUseEnergy(1)) {
            popupsManager.ShowPopup(GSPopup.Type.LowEnergy);
            return;
        }
        
        DWChapters.selectedChapter = null;
		DWGameLoader.levelToLoad = "Game";
		
		PlayerInfo.CheckPendingWeaponUpgrades(false);
		PlayerInfo.CheckPendingPowerupUpgrades(false);
		
		panelLoader.SetActive(true);
		QualitySettings.shadowDistance = 100f;
		SceneManager.LoadScene("Loader");
    }
	
	public void AddCoins(int value){
		PlayerInfo.AddCoins(value);
	}

	public void AddDiamonds(int value){
		PlayerInfo.AddDiamonds(value);
	}


	/// <summary>
	/// The achievement count is the number of tiers that are unlocked but not claimed. Two types
	/// with tiers 0 and 1 unlocked and tier 0 claimed give 2.
	/// </summary>
	public void RefreshAlerts(){
		alertCounterLeaderboards.SetCount(0);
		int numAlertsFromAchievements = 0;
		for (int i = 0; i < (int)Achievements.Type.END; i++){
			for (int j = 0; j < Achievements.GetNumberOfTiers((Achievements.Type)i); j++){
				Achievement ach = Achievements.GetByType((Achievements.Type)i);
				if (ach.IsUnlocked(j) && !ach.IsClaimed(j)){
					numAlertsFromAchievements++;
				}
			}
		}
		alertCounterAchievements.SetCount(numAlertsFromAchievements);
		
		// Saved level thresholds, one per shop category, each 0 when nothing is stored.
		int shopRequiredWeaponLevel = PlayerPrefs.GetInt("2521cf38c591b441163ddb9f180c9f51.W",0);
		int shopRequiredBulletLevel = PlayerPrefs.GetInt("2521cf38c591b441163ddb9f180c9f51.A",0);
		int shopRequiredPowerupLevel = PlayerPrefs.GetInt("2521cf38c591b441163ddb9f180c9f51.P",0);
        int shopRequiredSupportLevel = PlayerPrefs.GetInt("2521cf38c591b441163ddb9f180c9f51.S", 0);

        // The shop alert turns on for any item whose required level is above the stored threshold
        // and at most the player's level. With threshold 3 and player level 5, an item needing
        // level 4 triggers it and one needing level 6 does not.
        foreach (KeyValuePair<WeaponType,int> req in DWShopInfo.weaponRequiredLevel){
			if (req.Value > shopRequiredWeaponLevel && req.Value <= PlayerInfo.Level){
				alertShop.SetActive(true);
			}
		}
		foreach (KeyValuePair<BulletType,int> req in DWShopInfo.bulletRequiredLevel){
			if (req.Value > shopRequiredBulletLevel && req.Value <= PlayerInfo.Level){
				alertShop.SetActive(true);
			}
		}
		foreach (KeyValuePair<PowerupType,int> req in DWShopInfo.powerupRequiredLevel){
			if (req.Value > shopRequiredPowerupLevel && req.Value <= PlayerInfo.Level){
				alertShop.SetActive(true);
			}
		}
        foreach (KeyValuePair<SupportType, int> req in DWShopInfo.supportRequiredLevel) {
            if (req.Value > shopRequiredSupportLevel && req.Value <= PlayerInfo.Level) {
                alertShop.SetActive(true);
            }
        }
		// The chest alert shows when Diamonds have reached the Common chest's crystal price while
		// lastPlayerCrystals is still below it.
		int prix = DWShopInfo.treasureChestPriceCrystals[GSTreasureChestType.Common];
		alertChests.SetActive(lastPlayerCrystals < prix && PlayerInfo.Diamonds >= prix);
	}

    public void ShowNoMoneyPopup() {
        popupsManager.ShowPopup(GSPopup.Type.NoMoney);
    }
    /// <summary>
    /// Called when the Map panel opens. Once the counter reaches 4 or more, it shows the offers
    /// popup and resets the counter to 0.
    /// </summary>
    public void TryShowingSpecialOffers() {
        if (PlayerInfo.GetSpecialCount() >= 4) {
            popupsManager.ShowPopup(GSPopup.Type.SpecialOffers);
            PlayerInfo.SetSpecialCount(0);
        }
    }

    /// <summary>
    /// Erases every saved preference and writes the change to disk.
    /// </summary>
    public void ResetPlayerPrefs() {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        PlayerPrefs.DeleteAll();
    }

    public void AddExperience(int value) {
        PlayerInfo.AddXP(value);
    }
    
    public void OnClickMagicalMysteryButton() {
    }
}
