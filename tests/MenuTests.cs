/*
 * Drives the menu scene through its fixture and checks start-up, panel switching, the Play and
 * survival paths, the chapter map and the tasks panel against game state that each test sets up
 * first. Small helpers resolve missions through their chapter, mark a whole chapter done and
 * record the scene changes on the way to the game. Every test ends in an assertion on panels,
 * popups, texts, energy or scene names after simulated time has been stepped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using P = GSMenuManager.MenuPanelType;

// The menu's start, panel navigation, the main panel and Play, survival, the chapter map and the
// tasks panel.
public class MenuTests : MenuFixture
{
	/// <summary>
	/// Looks up the mission by the ID that the chapter keeps at the given index, rather than by a
	/// mission ID.
	/// </summary>
	static DWMission Mission(int chapterId, int index)
	{
		return DWMission.GetMissionByID(DWChapters.GetChapterById(chapterId).GetMissionID(index));
	}

	/// <summary>
	/// Marks mission indices 0 to 2 complete and then flags the chapter's safe zone as reached.
	/// </summary>
	static void CompleteChapter(int chapterId)
	{
		for (int i = 0; i < 3; i++)
			Mission(chapterId, i).SetComplete();
		DWChapters.GetChapterById(chapterId).SetSafeZoneReached();
	}

	/// The scenes that the program goes through until the game scene is up.
	static List<string> ScenesUntilGame()
	{
		// The list starts with the current scene, so a caller that is already in the menu gets
		// "Menu" as its first entry.
		var seen = new List<string> { SceneManager.GetActiveScene().name };
		// Runs at most 20 steps of 0.05 seconds, which is one simulated second. If "Game" never
		// appears, the list comes back without it and the caller's assertion fails.
		for (int i = 0; i < 20 && seen.Last() != "Game"; i++)
		{
			Engine.Step(0.05f);
			// A scene is added only when it differs from the last entry, so staying in one scene
			// over several steps gives a single entry.
			if (SceneManager.GetActiveScene().name != seen.Last())
				seen.Add(SceneManager.GetActiveScene().name);
		}
		return seen;
	}

	[Fact]
	public void FirstStart_ShowsTheComic_ThenTheFirstTutorialStep()
	{
		StartMenu();
		Assert.Equal(P.Comic, menu.GetActivePanel());
		Assert.False(menu.tutorialController.IsTutorialActive());

		Panel<Comic>(P.Comic).Finish();
		Frames(0.1f);
		Assert.Equal(P.Main, menu.GetActivePanel());
		// The default of 1 is used only when the key is missing, so reading 0 shows that the key
		// was written.
		Assert.Equal(0, PlayerPrefs.GetInt("comicSeen", 1));
		Assert.True(menu.tutorialController.IsTutorialActive());
		Assert.Equal(GSTutorialController.TutorialStep.ClickStart, menu.tutorialController.GetCurrentStep());
		Assert.False(Shown(GSPopup.Type.DailyRewards));
	}

	[Fact]
	public void Start_ReadsSavedData_OpensLaunchPanel_PaysCompletedStageOnceWithItsPopups()
	{
		// The opening 100 coins plus the 1000 coin reward give the 1100 checked below, and the 50
		// crystals all come from the stage reward.
		ReturningPlayer();
		PlayerInfo.AddCoins(100);
		PlayerInfo.AddXP(100);
		CompleteChapter(DWChapters.TUTORIAL_ID);
		Mission(DWChapters.TUTORIAL_ID, 0).complete = false; // only the saved data knows it is done
		for (int i = 0; i < 4; i++)
			DWRaterManager.TryRate();
		GSMenuManager.panelAtLaunch = P.Shop;

		StartMenu();
		Assert.Equal(P.Shop, menu.GetActivePanel());
		// The launch panel is used once and then reset to Main, which is why the restart below
		// opens Main.
		Assert.Equal(P.Main, GSMenuManager.panelAtLaunch);
		Assert.Equal(1100, PlayerInfo.Coins);
		Assert.Equal(50, PlayerInfo.Diamonds);
		Assert.Equal("1100", menu.GetComponentInChildren<GSPanelPlayerInfoController>().coinsAmount.text);
		var completed = Popup<GSPopupLevelCompleted>(GSPopup.Type.LevelCompleted);
		Assert.True(completed.gameObject.activeSelf);
		Assert.Equal(new[] { "COINS", "1000", "CRYSTALS", "50" },
			new[] { completed.textReward1Name.text, completed.textReward1Amount.text, completed.textReward2Name.text, completed.textReward2Amount.text });
		var levelUp = Popup<GSPopupLevelUp>(GSPopup.Type.LevelUp);
		Assert.True(levelUp.gameObject.activeSelf && levelUp.objectRewards.activeSelf);
		Assert.Equal("2", levelUp.textLevel.text);
		Assert.True(Shown(GSPopup.Type.RateUs));
		Popup<GSPopupRateUs>(GSPopup.Type.RateUs).OnClickLater();

		// The next start pays nothing again and shows none of them.
		Restart();
		Assert.Equal(1100, PlayerInfo.Coins);
		Assert.Equal(P.Main, menu.GetActivePanel());
		Assert.False(menu.popupsManager.IsAnyPopupVisible());
	}

	[Fact]
	public void Navigation_OnePanelAtATime_BackButtonPaths_SharedButtons()
	{
		ReturningPlayer();
		StartMenu();
		var controls = menu.panelCommonControls;
		// The flags are read in this order: back, free gold, special offers.
		bool[] Shared() => new[] { controls.objectButtonBack.activeSelf, controls.objectButtonFreeGold.activeSelf, controls.objectButtonSpecialOffers.activeSelf };
		Assert.Equal(new[] { false, true, true }, Shared());

		menu.ShowPanel(P.Shop);
		Frames(0.1f);
		Assert.Single(menu.menuPanels, p => p.gameObject.activeSelf);
		Assert.Equal(P.Shop, menu.GetActivePanel());
		Assert.Equal(new[] { true, true, false }, Shared());
		controls.GoBack();
		Assert.Equal(P.Main, menu.GetActivePanel());

		menu.ShowPanel(P.Map);
		// The map hides the background scene, and going back to Main shows it again.
		Assert.False(menu.backgroundScene.activeSelf);
		controls.GoBack();
		Assert.Equal(P.GameMode, menu.GetActivePanel());
		controls.GoBack();
		Assert.Equal(P.Main, menu.GetActivePanel());
		Assert.True(menu.backgroundScene.activeSelf);

		// A chosen chapter opens Main with its tasks; back returns to the map and forgets it.
		menu.SelectStage(DWChapters.TUTORIAL_ID);
		menu.ShowPanel(P.Main);
		Assert.True(Active(P.Main) && Active(P.Tasks));
		Assert.Equal(new[] { true, false, false }, Shared());
		controls.GoBack();
		Assert.Equal(P.Map, menu.GetActivePanel());
		// Going back from a chosen chapter clears both the menu's choice (-1) and the chapters'
		// selection.
		Assert.Equal(-1, menu.GetChosenChapter());
		Assert.Null(DWChapters.selectedChapter);

		Panel<GSPanelEquipment>(P.Equipment).Show();
		Assert.Equal(P.Equipment, menu.GetActivePanel());
	}

	[Fact]
	public void MainPanel_ShowsEnergyAndLevel_PlayGoesToGameModeOrThroughLoaderToGame()
	{
		ReturningPlayer();
		DWEnergyManager.TryUseEnergy(3);
		PlayerInfo.AddXP(300);
		StartMenu();
		var main = Panel<GSPanelMain>(P.Main);
		// Energy starts at 10, and spending 3 leaves 7. This shows as "7/10" and as seven lit
		// dots.
		Assert.Equal("7/10", main.textEnergyCounter.text);
		Assert.Equal(7, main.energyMeterDots.Count(d => d.activeSelf));
		Assert.Equal("3", main.textLevelCounter.text);

		main.OnClickPlay();
		Assert.Equal(P.GameMode, menu.GetActivePanel());
		menu.ShowPanel(P.Equipment);
		// With no chapter chosen, Play from Equipment also lands on GameMode and spends no energy.
		Panel<GSPanelEquipment>(P.Equipment).PlayClick();
		Assert.Equal(P.GameMode, menu.GetActivePanel());
		Assert.Equal(7, DWEnergyManager.energy);

		menu.SelectStage(DWChapters.TUTORIAL_ID);
		menu.ShowPanel(P.Main);
		main.OnClickPlay();
		// Three seconds later the menu scene is still active and no energy has been spent. The
		// unit of energy is taken only once the scenes go through Loader to Game (7 to 6).
		Frames(3f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(7, DWEnergyManager.energy);
		Assert.Equal(new[] { "Menu", "Loader", "Game" }, ScenesUntilGame());
		Assert.Equal(6, DWEnergyManager.energy);
		Assert.Equal(DWChapters.TUTORIAL_ID, DWChapters.selectedChapter.ID);
	}

	[Fact]
	public void Survival_SpendsEnergyAndStartsTheGameWithoutChapter()
	{
		ReturningPlayer();
		// 1000 XP clears the level check. Survival then takes one unit of energy (10 to 9) and
		// drops the chapter chosen just before.
		PlayerInfo.AddXP(1000);
		StartMenu();
		menu.SelectStage(DWChapters.TUTORIAL_ID);
		menu.PlaySurvival();
		Assert.Null(DWChapters.selectedChapter);
		Assert.Equal(9, DWEnergyManager.energy);
		Assert.Equal(new[] { "Loader", "Game" }, ScenesUntilGame());
	}

	[Fact]
	public void PlayRefusals_LevelAmmoEnergy_ShowTheirPopupsAndSpendNothing()
	{
		ReturningPlayer();
		StartMenu();
		var info = Popup<GSPopupYesNo>(GSPopup.Type.YesNo);
		// The level check comes first. The next two refusals test ammo and energy in turn, and
		// each one leaves energy at 10 until it is drained on purpose.
		menu.PlaySurvival();
		Assert.True(info.gameObject.activeSelf);
		Assert.Equal("LEVEL TOO LOW", info.textTitle.text);

		info.OnClickNo();
		PlayerInfo.AddXP(1000);
		PlayerInfo.bulletsNormal = 0;
		menu.PlaySurvival();
		Assert.Equal("NO AMMO", info.textTitle.text);
		Assert.Equal(10, DWEnergyManager.energy);

		info.OnClickNo();
		PlayerInfo.AddAmmo(BulletType.Basic, 100);
		// Spending all 10 units leaves 0, so both survival and a chapter Play from Equipment show
		// the LowEnergy popup and stay in the menu.
		DWEnergyManager.TryUseEnergy(10);
		menu.PlaySurvival();
		Assert.True(Shown(GSPopup.Type.LowEnergy));
		menu.popupsManager.HideAllPopups();
		menu.SelectStage(DWChapters.TUTORIAL_ID);
		Panel<GSPanelEquipment>(P.Equipment).PlayClick();
		Assert.True(Shown(GSPopup.Type.LowEnergy));
		Frames(0.2f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(0, DWEnergyManager.energy);

		// The main panel's Play is refused as well, and the menu works again once the popup is closed.
		menu.popupsManager.HideAllPopups();
		menu.ShowPanel(P.Main);
		// Records the buttons that are clickable before the refused Play, so that the check after
		// the popup closes can confirm that none were left disabled.
		Button[] buttons = Object.FindObjectsOfType<Button>().Where(b => b.gameObject.activeInHierarchy && b.interactable).ToArray();
		Panel<GSPanelMain>(P.Main).OnClickPlay();
		Frames(4f);
		Assert.True(Shown(GSPopup.Type.LowEnergy));
		menu.popupsManager.HideAllPopups();
		Assert.False(menu.hardwareBackButtonBlocked);
		Assert.All(buttons, b => Assert.True(b.interactable));
	}

	[Fact]
	public void ChapterMap_LocksFogAndMarker_TapOnOpenChapterChoosesIt()
	{
		ReturningPlayer();
		CompleteChapter(DWChapters.TUTORIAL_ID);
		StartMenu();
		menu.popupsManager.HideAllPopups();
		menu.ShowPanel(P.Map);
		Frames(0.1f);
		var map = Panel<GSPanelMap>(P.Map);
		// With the tutorial chapter complete, the first two tiles are open and the last two stay
		// locked.
		Assert.Equal(new[] { false, false, true, true }, map.chapterTiles.Select(t => t.imageLocked.gameObject.activeSelf));
		Assert.Equal(new[] { false, true }, map.imagesMapFog.Select(f => f.gameObject.activeSelf));
		// The shown fog piece uses the beginning sprite and ignores raycasts, so it does not catch
		// taps meant for the tiles.
		Assert.Same(map.spriteFogBeginning, map.imagesMapFog[1].overrideSprite);
		Assert.False(map.imagesMapFog[1].raycastTarget);
		Assert.Same(map.imagesMapSegments[0].transform, map.currentStageMarker.parent);
		// The marker sits on the lock image position of tile 1, the next chapter to play, while
		// being parented under the first map segment.
		Assert.True(map.currentStageMarker.position == map.chapterTiles[1].imageLocked.transform.position);

		// Tapping a locked tile changes nothing. Tapping the open tile 1 opens Main with Tasks and
		// selects chapter 1.
		map.chapterTiles[2].OnClick();
		Assert.Equal(P.Map, menu.GetActivePanel());
		map.chapterTiles[1].OnClick();
		Assert.True(Active(P.Main) && Active(P.Tasks));
		Assert.Equal(1, DWChapters.selectedChapter.ID);
	}

	[Fact]
	public void TasksPanel_MissionsRewardsTick_AndBlinkingReminder()
	{
		ReturningPlayer();
		Mission(1, 0).SetComplete();
		StartMenu();
		menu.SelectStage(1);
		menu.ShowPanel(P.Main);
		Frames(0.1f);
		var tasks = Panel<GSPanelTasks>(P.Tasks);
		Assert.Equal("DOWNTOWN", tasks.stageNumber.text);
		Assert.Equal(Enumerable.Range(0, 3).Select(i => Mission(1, i).GetDescription()), tasks.tasks.Select(t => t.textDescription.text));
		// Only mission 0 was completed beforehand, so only the first tick shows.
		Assert.Equal(new[] { true, false, false }, tasks.tasks.Select(t => t.objectTick.activeSelf));
		// The test expects two reward icons and the amounts 2000 and 500 for chapter 1.
		Assert.Equal(new[] { true, true, false }, tasks.imagesRewardIcons.Select(i => i.gameObject.activeSelf));
		Assert.Equal(new[] { "2000", "500" }, tasks.textsRewardAmounts.Take(2).Select(t => t.text));
		Assert.False(tasks.objectTickLevelCompleted.activeSelf);

		// The pair is read as regular text first and flashing text second.
		bool[] Reminder() => new[] { tasks.textCompleteLevelRegular.activeSelf, tasks.textCompleteLevelFlash.activeSelf };
		Frames(1.1f);
		Assert.Equal(new[] { true, false }, Reminder());

		// All missions done but the street not finished: the reminder blinks once a second.
		Mission(1, 1).SetComplete();
		Mission(1, 2).SetComplete();
		// Setup is called again so that the panel picks up the missions just completed.
		tasks.Setup();
		// After 1.1 seconds the flashing text shows, and after one more second the regular text is
		// back, which shows the one-second alternation.
		Frames(1.1f);
		Assert.Equal(new[] { false, true }, Reminder());
		Frames(1f);
		Assert.Equal(new[] { true, false }, Reminder());

		// Once the safe zone is reached, the stage tick shows and the reminder stays on its
		// regular text.
		DWChapters.GetChapterById(1).SetSafeZoneReached();
		tasks.Setup();
		Frames(1.1f);
		Assert.True(tasks.objectTickLevelCompleted.activeSelf);
		Assert.Equal(new[] { true, false }, Reminder());
	}
}
