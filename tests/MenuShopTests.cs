/*
 * Drives the shop, equipment, free gold, chests, achievements, the player info bar and the
 * question popups by calling panel handlers directly. It asserts on active objects, texts and
 * PlayerInfo balances. Each test seeds balances, levels or PlayerPrefs before StartMenu so the
 * menu reads them at load. Frames advances time wherever a handler finishes over several frames or
 * an effect fades. Items and ActiveOnes collect shop items and active flags so the checks can
 * compare whole arrays.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using P = GSMenuManager.MenuPanelType;
using S = GSPanelShop.ShopMenuSection;

// The shop, equipment, free gold, chests, achievements, the info bar and the popups; the shop alert
// thresholds and the refusals for want of crystals.
public class MenuShopTests : MenuFixture
{
	/// <summary>
	/// Passing true includes inactive children, so items in hidden sections are counted too.
	/// </summary>
	static GSShopItem[] Items(GSPanelShop shop, S section)
	{
		return shop.shopSectionsContent[(int)section].GetComponentsInChildren<GSShopItem>(true);
	}

	static bool[] ActiveOnes(IEnumerable<GameObject> objects)
	{
		return objects.Select(o => o.activeSelf).ToArray();
	}

	[Fact]
	public void Shop_LaunchSectionItemsCustomizationEffects_UpgradeAndBuy()
	{
		ReturningPlayer();
		PlayerInfo.AddCoins(700);
		StartMenu();
		var shop = Panel<GSPanelShop>(P.Shop);
		shop.SetLaunchSection(S.Ammo);
		menu.ShowPanel(P.Shop);
		Frames(0.2f);
		// The section chosen before the panel opened is the one shown, so only the third section
		// is active.
		Assert.Equal(new[] { false, false, true, false, false, false }, ActiveOnes(shop.shopSections));
		Assert.Equal("AMMO", shop.textSectionName.text);
		Assert.True(shop.imageButtonSectionGlow.transform.position == shop.buttonsSections[(int)S.Ammo].transform.position);
		// Item counts per section, inactive items included; adding or removing a shop item changes
		// this array.
		Assert.Equal(new[] { 21, 0, 7, 3, 4, 0 }, shop.shopSectionsContent.Select(c => c.GetComponentsInChildren<GSShopItem>(true).Length));

		// Buying basic ammo takes the 700 coins down to 690 and leaves 1100 basic bullets.
		GSShopItem basic = Items(shop, S.Ammo)[0];
		basic.OnClickBuyPremium();
		Assert.Equal(1100, PlayerInfo.GetAmmoAmount(BulletType.Basic));
		Assert.Equal(690, PlayerInfo.Coins);
		// Unlimited ammo has no price and is not sold.
		Assert.False(Items(shop, S.Ammo)[(int)BulletType.Unlimited].buttonBuyPremium.gameObject.activeSelf);

		shop.SetActiveSection(S.Weapons);
		GSShopItem first = Items(shop, S.Weapons)[0];
		// Upgrading the first weapon to level 2 costs 500 coins: 690 down to 190.
		first.OnClickUpgradeRegular();
		Assert.Equal(2, PlayerInfo.GetWeaponLevel(WeaponType.RadiatorBlaster));
		Assert.Equal(190, PlayerInfo.Coins);
		Assert.Equal("LEVEL 2", first.textLevel.text);
		GSShopItem locked = Items(shop, S.Weapons)[5];
		Assert.True(locked.objectLocked.activeSelf);
		Assert.False(locked.buttonUpgradeRegular.interactable);

		// Customization hides the drone, lights the robot and plays the camera's customization
		// state. Leaving it reverses all three after a frame.
		shop.SetActiveSection(S.Customization);
		Assert.False(shop.droneObject.activeSelf);
		Assert.True(shop.ginnyCustomizationLight.activeSelf);
		Assert.True(shop.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("camera_customization"));
		shop.SetActiveSection(S.Powerups);
		Frames(0.1f);
		Assert.True(shop.droneObject.activeSelf);
		Assert.False(shop.ginnyCustomizationLight.activeSelf);
		Assert.True(shop.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("camera_customization_back"));
	}

	[Fact]
	public void ShopAlerts_OnlyForItemsAboveTheSeenLevelUpToThePlayersLevel_ClearedBySeeingThem()
	{
		ReturningPlayer();
		PlayerInfo.AddXP(300);
		// Sets the records under that prefix with the letters W, A, P and S to 3; with 300 XP this
		// gives no shop alert at start.
		foreach (char c in "WAPS")
			PlayerPrefs.SetInt("2521cf38c591b441163ddb9f180c9f51." + c, 3);
		StartMenu();
		Assert.False(menu.alertShop.activeSelf);

		// Lowering the P record to 1 leaves items above it within the player's level. Refresh then
		// shows the shop alert, and only the fourth section's alert lights.
		PlayerPrefs.SetInt("2521cf38c591b441163ddb9f180c9f51.P", 1);
		menu.Refresh();
		Assert.True(menu.alertShop.activeSelf);
		menu.ShowPanel(P.Shop);
		var shop = Panel<GSPanelShop>(P.Shop);
		Assert.Equal(new[] { false, false, false, true, false, false }, ActiveOnes(shop.sectionAlerts));

		// Visiting that section for a frame clears its alert, and the menu's alert goes off once
		// the shop is left.
		shop.SetActiveSection(S.Powerups);
		Frames(0.1f);
		shop.SetActiveSection(S.Weapons);
		Assert.DoesNotContain(true, ActiveOnes(shop.sectionAlerts));
		menu.panelCommonControls.GoBack();
		Assert.False(menu.alertShop.activeSelf);
	}

	[Fact]
	public void Equipment_SecondSlotsForCrystalsOrVideo_EquipPopupCyclesAndEquips()
	{
		ReturningPlayer();
		PlayerInfo.AddDiamonds(500);
		PlayerInfo.SetWeaponLevel(WeaponType.Blaster, 1);
		StartMenu();
		var equipment = Panel<GSPanelEquipment>(P.Equipment);
		equipment.Show();
		DWItemView[] views = equipment.equipmentItemViews;
		// The second weapon slot and the second support slot start locked.
		Assert.Equal(new[] { false, true, false, false, true }, views.Select(v => v.objectLocked.activeSelf));

		// Unlocking the second weapon slot spends all 500 crystals.
		equipment.UnlockSecondWepClick();
		Assert.Equal(0, PlayerInfo.Diamonds);
		Assert.False(views[1].objectLocked.activeSelf);
		// The private daily-unlock handler is invoked through reflection, and the second support
		// slot opens within 0.7 seconds of frames.
		typeof(GSPanelEquipment).GetMethod("DailyUnlock2ndSupportClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(equipment, null);
		Frames(0.7f);
		Assert.False(views[4].objectLocked.activeSelf);

		views[0].OnClick();
		var popup = Popup<GSPopupEquip>(GSPopup.Type.Equip);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("RADIATOR BLASTER", popup.shopItem.textName.text);
		// With two weapons owned, paging right and left moves between them and wraps around.
		Assert.True(popup.buttonsNavigationArrows.All(a => a.activeSelf));
		popup.onClickRight();
		Assert.Equal("BLASTER", popup.shopItem.textName.text);
		// Equipping updates the first slot, its view's name and the robot's left weapon model.
		popup.shopItem.OnClickEquip();
		Assert.Equal(WeaponType.Blaster, DWEquipmentManager.firstWeaponSlot);
		Assert.Equal("BLASTER", views[0].textName.text);
		Assert.True(menu.robotModelController.leftWeaponModel_Blaster.activeSelf);
		popup.onClickRight();
		Assert.Equal("RADIATOR BLASTER", popup.shopItem.textName.text);
		popup.onClickLeft();
		Assert.Equal("BLASTER", popup.shopItem.textName.text);
	}

	[Fact]
	public void Refusals_SecondSlotUnder500CrystalsAndChestUnderPrice_ShowNoMoneyAndKeepEverything()
	{
		ReturningPlayer();
		// Forty crystals is below the 500 needed for a slot and the 50 needed for a common chest.
		PlayerInfo.AddDiamonds(40);
		StartMenu();
		var equipment = Panel<GSPanelEquipment>(P.Equipment);
		equipment.Show();
		equipment.UnlockSecondWepClick();
		Assert.True(Shown(GSPopup.Type.NoMoney));
		menu.popupsManager.HideAllPopups();
		equipment.UnlockSecondSupportSlot();
		Assert.True(Shown(GSPopup.Type.NoMoney));
		Assert.False(DWEquipmentManager.IsSecondWeaponSlotEnabled() || DWEquipmentManager.IsSecondSupportSlotEnabled());
		Assert.True(equipment.equipmentItemViews[1].objectLocked.activeSelf);

		menu.popupsManager.HideAllPopups();
		Panel<GSPanelChests>(P.Chests).OnClickBuy((int)GSTreasureChestType.Common);
		var chest = Popup<GSPopupChests>(GSPopup.Type.Chests);
		chest.OnClickOpen();
		// A refused opening shows NoMoney, keeps the open button and keeps all 40 crystals.
		Assert.True(Shown(GSPopup.Type.NoMoney));
		Assert.True(chest.buttonOpen.activeSelf);
		Assert.Equal(40, PlayerInfo.Diamonds);
	}

	[Fact]
	public void FreeGold_SignInLikesInviteAndVideo_EachClaimedForItsCrystals()
	{
		ReturningPlayer();
		StartMenu();
		menu.ShowPanel(P.FreeGold);
		var gold = Panel<GSPanelFreeGold>(P.FreeGold);
		Assert.Equal(new[] { "20", "10", "10", "15" }, new[] { gold.textFbConnectReward, gold.textFbLikeReward, gold.textGplusLikeReward, gold.textFbInviteReward }.Select(t => t.text));
		GameObject[] claims = { gold.buttonClaimFbConnect, gold.buttonClaimFbLike, gold.buttonClaimGplusLike, gold.buttonClaimFbInvite, gold.buttonClaimWatchVideo };
		Assert.DoesNotContain(true, ActiveOnes(claims));

		// The sign-in claim button appears only after a frame; claiming pays 20 crystals and marks
		// the reward claimed.
		gold.OnClick_fbConnect();
		Frames(0.1f);
		Assert.True(gold.buttonClaimFbConnect.activeSelf);
		gold.OnClick_claimFbConnect();
		Assert.Equal(20, PlayerInfo.Diamonds);
		Assert.Equal("Claimed", gold.textFbConnectReward.text);
		Assert.True(gold.fbConnectClaimed.activeSelf && !gold.fbConnectCrystal.activeSelf);
		gold.OnClick_fbLike();
		gold.OnClick_claimFbLike();
		gold.OnClick_gplusLike();
		gold.OnClick_claimGPlusLike();
		gold.OnClick_fbInvite();
		Frames(0.1f);
		gold.OnClick_claimFbInvited();
		// The four claims add up to 20 + 10 + 10 + 15 = 55 crystals.
		Assert.Equal(55, PlayerInfo.Diamonds);

		// Sign-in pays once; a video pays every time it is watched.
		gold.OnClick_fbConnect();
		Frames(0.1f);
		Assert.DoesNotContain(true, ActiveOnes(claims));
		// Each watched video pays 5 more, making 60 and then 65, and its claimed mark clears
		// within 1.6 seconds.
		for (int i = 1; i <= 2; i++)
		{
			AdManager.ShowVideo(true);
			Assert.True(gold.buttonClaimWatchVideo.activeSelf);
			gold.OnClick_claimWatchedVideo();
			Assert.Equal(55 + 5 * i, PlayerInfo.Diamonds);
			Assert.True(gold.videoClaimed.activeSelf);
			Frames(1.6f);
			Assert.False(gold.videoClaimed.activeSelf);
		}
	}

	[Fact]
	public void Chests_PricesShown_BuyingOpensAChestThatPaysItsReward()
	{
		ReturningPlayer();
		PlayerInfo.AddDiamonds(60);
		StartMenu();
		Assert.True(menu.alertChests.activeSelf);
		menu.ShowPanel(P.Chests);
		var chests = Panel<GSPanelChests>(P.Chests);
		Assert.Equal(new[] { "300", "150", "50" }, chests.textsChestPrices.Select(t => t.text));

		chests.OnClickBuy((int)GSTreasureChestType.Common);
		var popup = Popup<GSPopupChests>(GSPopup.Type.Chests);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("50", popup.textPrice.text);
		// The balances are recorded before opening so that the gain from each reward can be
		// measured.
		int coins = PlayerInfo.Coins, bullets = PlayerInfo.bulletsNormal, piercing = PlayerInfo.bulletsPiercing;
		popup.OnClickOpen();
		// Opening the common chest spends 50, leaving 60 - 50 = 10 crystals.
		Assert.Equal(10, PlayerInfo.Diamonds);
		Assert.False(popup.buttonOpen.activeSelf);
		Assert.True(popup.imageReward.gameObject.activeSelf);
		// Maps each reward name to its gain. The shown amount must equal the gain for the named
		// reward, and exactly one gain must be positive.
		var gains = new Dictionary<string, int> { { "COINS", PlayerInfo.Coins - coins }, { "BULLETS", PlayerInfo.bulletsNormal - bullets }, { "PIERCING BULLETS", PlayerInfo.bulletsPiercing - piercing } };
		Assert.Equal(gains[popup.textRewardName.text].ToString(), popup.textRewardAmount.text);
		Assert.Single(gains.Values, g => g > 0);
		Assert.False(menu.alertChests.activeSelf);
	}

	[Fact]
	public void Achievements_TutorialClaimsTheFirst_ClaimableThenClaimedThenInProgress_ClaimPaysOnceAndCountsDown()
	{
		// The tutorial's last step, after a tutorial run's 3 kills and 3 coins: its hint sits on the
		// first tile's claim button, which pays.
		ReturningPlayer();
		PlayerPrefs.SetInt("tutorialStep", (int)GSTutorialController.TutorialStep.ClickClaimCrystals);
		Stats.totalKills = Stats.totalCoins = 3;
		StartMenu();
		var panel = Panel<GSPanelAchievements>(P.Achievements);
		menu.ShowPanel(P.Achievements);
		Frames(0.2f);
		GSAchievementTile first = panel.scrollboxContent.GetComponentInChildren<GSAchievementTile>();
		Assert.True(menu.tutorialController.hint.activeSelf);
		Assert.Equal(first.buttonClaim.transform.position, menu.tutorialController.hint.transform.position);
		Assert.True(first.buttonClaim.interactable);
		first.OnClickClaim();
		Assert.Equal(10, PlayerInfo.Diamonds);
		menu.tutorialController.OnClickHint();
		Assert.Equal(GSTutorialController.TutorialStep.END, menu.tutorialController.GetCurrentStep());

		// 150 kills and 60 coins make two tiers claimable, so the counter reads 2.
		Stats.totalKills = 150;
		Stats.totalCoins = 60;
		Achievements.RefreshTiers();
		menu.Refresh();
		Assert.Equal("2", menu.alertCounterAchievements.textCount.text);

		(Achievements.Type, int)[] Order()
		{
			menu.ShowPanel(P.Main);
			menu.ShowPanel(P.Achievements);
			Frames(0.1f);
			return panel.scrollboxContent.GetComponentsInChildren<GSAchievementTile>().Select(t => (t.type, t.tier)).ToArray();
		}
		const Achievements.Type K = Achievements.Type.KillMutants, C = Achievements.Type.CollectCoins, H = Achievements.Type.ScorePoints;
		// Claimable tiles come first, then claimed ones, then tiles in progress by type and tier.
		Assert.Equal(new[] { (K, 1), (C, 0), (K, 0), (K, 2), (C, 1), (C, 2), (H, 0), (H, 1), (H, 2) }, Order());
		GSAchievementTile[] tiles = panel.scrollboxContent.GetComponentsInChildren<GSAchievementTile>();
		Assert.Equal(new[] { true, true, false, false }, tiles.Take(4).Select(t => t.buttonClaim.interactable));
		Assert.True(tiles[2].objectClaimed.activeSelf);
		Assert.Equal("150/1000", tiles[3].textProgress.text);

		// A double click pays only once: 10 + 25 = 35 crystals.
		tiles[0].OnClickClaim();
		tiles[0].OnClickClaim();
		Assert.Equal(35, PlayerInfo.Diamonds);
		Assert.True(tiles[0].objectClaimed.activeSelf);
		Assert.Equal("1", menu.alertCounterAchievements.textCount.text);
		// The claimed tile moves down among the claimed tiles.
		Assert.Equal(new[] { (C, 0), (K, 0), (K, 1), (K, 2) }, Order().Take(4));
		// Claiming the last claimable tile hides the counter.
		panel.scrollboxContent.GetComponentInChildren<GSAchievementTile>().OnClickClaim();
		Assert.False(menu.alertCounterAchievements.gameObject.activeSelf);
	}

	[Fact]
	public void PlayerInfoBar_AmountsFlashOnRise_PlusButtonsHiddenUnderPopups_AddOpensShop()
	{
		ReturningPlayer();
		StartMenu();
		var bar = menu.GetComponentInChildren<GSPanelPlayerInfoController>();
		// These frames let the start-up amounts settle before the regular color is read.
		Frames(1.5f);
		Color regular = bar.coinsAmount.color;
		PlayerInfo.AddCoins(250);
		PlayerInfo.AddDiamonds(7);
		DWEquipmentManager.EquipAmmo(BulletType.Piercing);
		PlayerInfo.AddAmmo(BulletType.Piercing, 40);
		// After one frame the bar shows the new amounts, switches to the piercing ammo view and
		// flashes coins in the highlight color. The color returns to regular within 1.3 seconds.
		Frames(0.1f);
		Assert.Equal(new[] { "250", "7", "40" }, new[] { bar.coinsAmount.text, bar.premiumCurrencyAmount.text, bar.ammoPiercingAmount.text });
		Assert.True(bar.ammoPiercing.activeSelf && !bar.ammoRegular.activeSelf);
		Assert.Equal(bar.colorHighlight, bar.coinsAmount.color);
		Frames(1.3f);
		Assert.Equal(regular, bar.coinsAmount.color);

		GameObject[] plus = { bar.coinsButton, bar.premiumCurrencyButton, bar.ammoPiercingButton };
		// An open popup hides the plus buttons, and the add button does not leave Main while the
		// popup shows.
		menu.popupsManager.ShowPopup(GSPopup.Type.LowEnergy);
		Frames(0.1f);
		Assert.DoesNotContain(true, ActiveOnes(plus));
		bar.OnClickAddDiamonds();
		Assert.Equal(P.Main, menu.GetActivePanel());
		// The bar may be switched off while the popup shows.
		bar.gameObject.SetActive(false);
		menu.popupsManager.HideAllPopups();
		Frames(0.1f);
		bar.gameObject.SetActive(true);
		Assert.DoesNotContain(false, ActiveOnes(plus));

		var shop = Panel<GSPanelShop>(P.Shop);
		// The add buttons open the shop on the Ammo section and on the Premium section.
		bar.OnClickAddAmmo();
		Assert.Equal(P.Shop, menu.GetActivePanel());
		Assert.True(shop.shopSections[(int)S.Ammo].activeSelf);
		bar.OnClickAddCurrency();
		Assert.True(shop.shopSections[(int)S.Premium].activeSelf);
	}

	[Fact]
	public void YesNoAndNoMoneyPopups_AnswerOnceAndLeadToThePremiumShop()
	{
		ReturningPlayer();
		StartMenu();
		int yes = 0, no = 0;
		menu.popupsManager.ShowInfoPopup("TITLE", "TEXT", () => yes++, () => no++);
		var info = Popup<GSPopupYesNo>(GSPopup.Type.YesNo);
		Assert.True(info.gameObject.activeSelf);
		Assert.Equal(new[] { "TITLE", "TEXT", "OK", "CLOSE" }, new[] { info.textTitle, info.textContents, info.textButtonYes, info.textButtonNo }.Select(t => t.text));
		// The second answer is not counted because the first one closes the popup.
		info.OnClickYes();
		info.OnClickNo();
		Assert.Equal((1, 0), (yes, no));
		Assert.False(menu.popupsManager.IsAnyPopupVisible());

		// With no coins the spend fails and opens NoMoney. A rewarded video watched while it shows
		// pays 100 crystals.
		Assert.False(PlayerInfo.TryToSpendCoins(1));
		var noMoney = Popup<GSPopupNoMoney>(GSPopup.Type.NoMoney);
		Assert.True(noMoney.gameObject.activeSelf);
		AdManager.ShowVideo(true);
		Assert.Equal(100, PlayerInfo.Diamonds);
		noMoney.OnShopClick();
		Assert.False(menu.popupsManager.IsAnyPopupVisible());
		Assert.Equal(P.Shop, menu.GetActivePanel());
		Assert.True(Panel<GSPanelShop>(P.Shop).shopSections[(int)S.Premium].activeSelf);
	}

	[Fact]
	public void RateUs_EveryFifthStart_LaterCountsAgain_NeverStopsAsking()
	{
		ReturningPlayer();
		var shown = new List<bool>();
		// Eleven starts on one save. The prompt is expected on the fifth and tenth starts; Later
		// is chosen at the fifth and Never at the tenth.
		for (int start = 0; start < 11; start++)
		{
			Restart();
			shown.Add(Shown(GSPopup.Type.RateUs));
			if (start == 4)
				Popup<GSPopupRateUs>(GSPopup.Type.RateUs).OnClickLater();
			if (start == 9)
				Popup<GSPopupRateUs>(GSPopup.Type.RateUs).OnClickNever();
		}
		Assert.Equal(new[] { false, false, false, false, true, false, false, false, false, true, false }, shown);
	}
}
