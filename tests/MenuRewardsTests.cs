/*
 * Checks the consecutive-launch record, the special-offers popup and its pages, the robot model's
 * loadout, the quality levels and the daily rewards by seeding PlayerPrefs or statics and then
 * starting the menu. The menu reads those values when the scene loads, so each seed has to come
 * before StartMenu. MenuDailyRewardTests passes the time server's address to the base constructor,
 * and it polls frames until the reward tier arrives.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using P = GSMenuManager.MenuPanelType;

// Consecutive launch days, special offers, the robot's loadout and the quality levels.
public class MenuRewardsTests : MenuFixture
{
	/// <summary>
	/// Builds a launch record: the count, a dot, then the UTC time daysAgo days back in the "u"
	/// pattern. For example, count 2 and 3.1 days give "2." followed by that time.
	/// </summary>
	static string Launches(int count, double daysAgo)
	{
		return count + "." + DateTime.UtcNow.AddDays(-daysAgo).ToString("u");
	}

	[Fact]
	public void ConsecutiveLaunch_NextDayCountsOneMore_SkippedDayClockBackOrBadDataStartAgainFromNow()
	{
		ReturningPlayer();
		// A record 3.1 days old with count 2 is expected to become count 3 with its stored time
		// kept. The Substring(1) check only works while the count is a single digit.
		string saved = Launches(2, 3.1);
		PlayerPrefs.SetString("date", saved);
		StartMenu();
		Assert.Equal("3" + saved.Substring(1), PlayerPrefs.GetString("date"));

		// Records 4.5 and 1.5 days old, unparsable text and an empty string must each reset the
		// count to 0 and stamp the current time.
		foreach (string restart in new[] { Launches(2, 4.5), Launches(2, 1.5), "garbage", "" })
		{
			PlayerPrefs.SetString("date", restart);
			Restart();
			string[] parts = PlayerPrefs.GetString("date").Split('.');
			Assert.Equal("0", parts[0]);
			// ToUniversalTime undoes Parse's shift of the trailing-Z time into local time, so the
			// stamp can be compared with now to within a minute.
			Assert.True(Math.Abs((DateTime.Parse(parts[1]).ToUniversalTime() - DateTime.UtcNow).TotalMinutes) < 1);
		}
	}

	[Fact]
	public void SpecialOffers_ShownFromMapAfterFourPlays_PagesThroughOffers_BuyAnsweredUnpaid()
	{
		ReturningPlayer();
		// With a play count of four, showing the map opens the offers popup, and opening it resets
		// the count to zero.
		PlayerInfo.SetSpecialCount(4);
		StartMenu();
		menu.ShowPanel(P.Map);
		var offers = Popup<GSPopupSpecialOffers>(GSPopup.Type.SpecialOffers);
		Assert.True(offers.gameObject.activeSelf);
		Assert.Equal(0, PlayerInfo.GetSpecialCount());
		Assert.False(offers.buttonSpecialOffers.activeSelf);
		Assert.Equal("STARTER PACK", offers.textTitle.text);
		// With no store answer the price reads N/A, and the third reward slot shows no name.
		Assert.Equal("N/A", offers.priceText.text);
		Assert.Equal(new[] { "5000X\nCOINS", "100X\nCRYSTALS" }, offers.rewardIcons.Take(2).Select(i => i.textName.text));
		Assert.False(offers.rewardIcons[2].containerRewardName.activeSelf);

		// The crystals twin of the starter pack is only for players without ads.
		offers.OnClickRight();
		Assert.Equal("ARSENAL PACK", offers.textTitle.text);
		Assert.Equal("BLASTER", offers.rewardIcons[0].textName.text);
		offers.OnClickRight();
		Assert.Equal("GOLDEN ROBOT", offers.textTitle.text);
		Assert.True(offers.imagesSkins[(int)ClothingType.Gold].gameObject.activeSelf && offers.objectSkinLabel.activeSelf);
		Assert.Equal("GOLD", offers.textMainRewardName.text);
		// Paging right from the third offer wraps to the first, and paging left from the first
		// wraps back to the third.
		offers.OnClickRight();
		Assert.Equal("STARTER PACK", offers.textTitle.text);
		offers.OnClickLeft();
		Assert.Equal("GOLDEN ROBOT", offers.textTitle.text);

		// A buy that the store never completes pays nothing and leaves the buy button shown.
		offers.OnClickBuy();
		Assert.Equal((0, 0), (PlayerInfo.Coins, PlayerInfo.Diamonds));
		Assert.True(offers.buttonBuy.activeSelf);
		menu.popupsManager.HideAllPopups();
		Assert.True(offers.buttonSpecialOffers.activeSelf);
	}

	[Fact]
	public void SpecialOffers_PlayerWithoutAdsGetsTheCrystalsTwin_BoughtOfferHidesBuy()
	{
		ReturningPlayer();
		PlayerInfo.Award(new GSReward(GSRewardType.NoAds, 1));
		StartMenu();
		menu.popupsManager.ShowPopup(GSPopup.Type.SpecialOffers);
		var offers = Popup<GSPopupSpecialOffers>(GSPopup.Type.SpecialOffers);
		// Three steps left from the first page reach the crystals twin, whose second reward reads
		// 200 crystals.
		offers.OnClickLeft();
		offers.OnClickLeft();
		offers.OnClickLeft();
		Assert.Equal("200X\nCRYSTALS", offers.rewardIcons[1].textName.text);

		// A simulated purchase of that product pays 5000 coins and 200 crystals.
		Unibiller.SimulatePurchase("offer.starter.crystals");
		Assert.Equal((5000, 200), (PlayerInfo.Coins, PlayerInfo.Diamonds));
		// Paging away and back redraws the bought offer without its buy button, while the next
		// offer keeps its own.
		offers.OnClickRight();
		offers.OnClickLeft();
		Assert.False(offers.buttonBuy.activeSelf);
		offers.OnClickRight();
		Assert.True(offers.buttonBuy.activeSelf);
	}

	[Fact]
	public void RobotModel_ShowsTheSavedLoadoutAtStart()
	{
		ReturningPlayer();
		PlayerInfo.SetWeaponLevel(WeaponType.Laser, 1);
		PlayerInfo.SetWeaponLevel(WeaponType.Bison, 1);
		DWEquipmentManager.firstWeaponSlot = WeaponType.Laser;
		DWEquipmentManager.EnableSecondWeaponSlot();
		DWEquipmentManager.secondWeaponSlot = WeaponType.Bison;
		DWEquipmentManager.equippedClothing = ClothingType.Ninja;
		DWEquipmentManager.Save();
		StartMenu();
		var robot = menu.robotModelController;
		// Lists the names of the controller's public fields that start with the side and hold an
		// active GameObject. Every field with that prefix must be a GameObject, or the cast
		// throws.
		string[] Models(string side) => typeof(GSRobotModelController).GetFields().Where(f => f.Name.StartsWith(side) && ((GameObject)f.GetValue(robot)).activeSelf).Select(f => f.Name).ToArray();
		Assert.Equal(new[] { "leftWeaponModel_Laser" }, Models("left"));
		Assert.Equal(new[] { "rightWeaponModel_Bison" }, Models("right"));
		Assert.Equal(new[] { false, false, false, true }, robot.hairs.Take(4).Select(h => h.activeSelf));
		// Unity appends a suffix after a space to the names of instanced materials, so only the
		// first word is compared.
		Assert.Equal(new[] { "faceMaterials3", "bodyMaterials3" }, robot.ginny.GetComponent<Renderer>().sharedMaterials.Select(m => m.name.Split(' ')[0]));
	}

	[Fact]
	public void QualityLevels_SetObjectsFarPlanePostProcessLightsAndShaders()
	{
		ReturningPlayer();
		StartMenu();
		var setter = menu.backgroundScene.GetComponent<QualitySetter>();
		Renderer robot = menu.robotModelController.ginny.GetComponent<Renderer>();
		// A renderer added after start shows that materials outside the swap list keep their
		// shaders.
		Renderer sign = Scenes.Add<MeshRenderer>(new GameObject("sign"));
		sign.sharedMaterials = new[] { new Material(Shader.Find("Standard")) { name = "new_york_light" }, new Material(Shader.Find("Unlit/Texture")) { name = "glass" } };
		GameObject[] groups = setter.disableWhenLow.Concat(setter.disableWhenMed).ToArray();
		var post = menu.cameraMain.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
		// Low turns off both object groups, sets the far plane to 100, turns post-processing off,
		// allows no pixel lights and swaps the robot's shaders to Mobile/Diffuse.
		QualityManager.SetLevel(QualityManager.Level.Low);
		Assert.DoesNotContain(true, groups.Select(g => g.activeSelf));
		Assert.Equal((100f, false, 0), (menu.cameraMain.farClipPlane, post.enabled, QualitySettings.pixelLightCount));
		Assert.All(robot.sharedMaterials, m => Assert.Equal("Mobile/Diffuse", m.shader.name));
		// Skipped materials and shaders outside the swap list keep their shaders.
		Assert.Equal(new[] { "Standard", "Unlit/Texture" }, sign.sharedMaterials.Select(m => m.shader.name));

		// Medium brings back the low-only group and keeps the medium group off.
		QualityManager.SetLevel(QualityManager.Level.Med);
		Assert.DoesNotContain(false, setter.disableWhenLow.Select(g => g.activeSelf));
		Assert.DoesNotContain(true, setter.disableWhenMed.Select(g => g.activeSelf));
		Assert.Equal(120f, menu.cameraMain.farClipPlane);

		QualityManager.SetLevel(QualityManager.Level.Ultra);
		Assert.All(robot.sharedMaterials, m => Assert.Equal("Standard", m.shader.name));
		// The main panel re-applies the settings when it opens, high shaders included.
		menu.ShowPanel(P.Shop);
		menu.ShowPanel(P.Main);
		Assert.DoesNotContain(false, groups.Select(g => g.activeSelf));
		Assert.Equal((170f, true, 2), (menu.cameraMain.farClipPlane, post.enabled, QualitySettings.pixelLightCount));
		Assert.All(robot.sharedMaterials, m => Assert.Equal("Standard", m.shader.name));
	}
}

// The daily rewards and their tiers, with the time from the time-server stand-in.
public class MenuDailyRewardTests : MenuFixture, IClassFixture<TimeServerFixture>
{
	const string Key = "dailyRewardSecretKey";
	/// <summary>
	/// Whole days since the Unix epoch, at 86400 seconds a day; this is the day number the record
	/// stores.
	/// </summary>
	static int Today => (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400);

	/// <summary>
	/// The server's url becomes the web base, so the menu asks the local time server for the time.
	/// </summary>
	public MenuDailyRewardTests(TimeServerFixture server) : base(server.url)
	{
	}

	[Fact]
	public void DailyRewards_DayFromServer_PopupOffersTheDay_ClaimPaysAndTicksIt()
	{
		ReturningPlayer();
		// The record is the day, a semicolon and the last tier claimed. Yesterday with tier 2 must
		// give tier 3 once the server's day arrives, and FramesUntil keeps stepping until then.
		PlayerPrefs.SetString(Key, (Today - 1) + ";2");
		StartMenu();
		Assert.True(FramesUntil(() => CSDailyRewardManager.instance.GetCurrentRewardTier() == 3));
		menu.ShowPanel(P.Shop);
		menu.panelCommonControls.GoBack();
		var popup = Popup<GSPopupDailyRewards>(GSPopup.Type.DailyRewards);
		Assert.True(popup.gameObject.activeSelf);
		// Only the third day's button is active, and the first two days show as claimed.
		Assert.Equal(new[] { false, false, true, false, false, false, false }, popup.daysButtons.Select(b => b.interactable));
		Assert.Equal(new[] { true, true, false, false }, popup.claimedImage.Take(4).Select(c => c.activeSelf));
		Assert.True(popup.claimText.activeSelf && !popup.exitButton.activeSelf);
		Assert.True(popup.regularHighlight.transform.position == popup.daysButtons[2].transform.position);

		popup.ClaimReward();
		// Claiming the third day pays 3000 crystals and disables every day button.
		Assert.Equal(3000, PlayerInfo.Diamonds);
		Assert.DoesNotContain(true, popup.daysButtons.Select(b => b.interactable));
		Assert.Equal(new[] { true, true, true, false }, popup.claimedImage.Take(4).Select(c => c.activeSelf));
		Assert.True(popup.exitButton.activeSelf);
	}

	[Fact]
	public void DailyRewardTiers_TierNPaysEntryNMinus1_Day7Works_OneClaimADay()
	{
		// Simulates a fresh launch: it resets the engine, writes or deletes the record, and adds a
		// new manager that reads it.
		CSDailyRewardManager Launch(string record)
		{
			Engine.Reset();
			if (record == null)
				PlayerPrefs.DeleteKey(Key);
			else
				PlayerPrefs.SetString(Key, record);
			return new GameObject("helpers").AddComponent<CSDailyRewardManager>();
		}
		// With no record the tier is 1. The claim pays entry 0's amount and drops the tier to 0,
		// so the second claim adds nothing.
		CSDailyRewardManager manager = Launch(null);
		Assert.True(FramesUntil(() => manager.GetCurrentRewardTier() == 1));
		manager.ClaimReward();
		Assert.Equal(manager.dailyRewards[0].amountOrId, PlayerInfo.Coins);
		Assert.Equal(0, manager.GetCurrentRewardTier());
		manager.ClaimReward();
		Assert.Equal(manager.dailyRewards[0].amountOrId, PlayerInfo.Coins);
		Assert.Equal(Today + ";1", PlayerPrefs.GetString(Key));

		// Yesterday with tier 6 gives tier 7. That entry's amountOrId is a clothing type, and the
		// claim equips it.
		manager = Launch((Today - 1) + ";6");
		Assert.True(FramesUntil(() => manager.GetCurrentRewardTier() == 7));
		manager.ClaimReward();
		Assert.Equal((ClothingType)manager.dailyRewards[6].amountOrId, DWEquipmentManager.equippedClothing);
		Assert.Equal(Today + ";7", PlayerPrefs.GetString(Key));

		// A second start on the same day offers nothing.
		manager = Launch(Today + ";3");
		// On a day already claimed the tier must stay 0 for 1.5 seconds, so FramesUntil returns
		// false.
		Assert.False(FramesUntil(() => manager.GetCurrentRewardTier() != 0, 1500));
	}
}
