/*
 * Plays a game run the way a player would, through the shared fixture. Most tests start the Game
 * scene with StartGame, advance simulated time with Run or Engine.Step, and then assert on the
 * controllers, pooled mutants and popups reached through GameController and static registries such
 * as ZombieSpawner.ZombiList and PlayerInfo. Run takes a time limit, an optional stop condition
 * whose outcome it returns, and an optional callback that is used while time advances. Much of
 * what is checked lives in statics, such as equipment slots, the selected chapter and prefs, so
 * every test depends on the reset done in the constructor.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameFixture;

// The game run, through the example's Game scene (or the few objects it needs) as a player would
// drive it: the road, the weapons, the powers, the mutants, obstacles, effects, sounds and
// the popups of the run's end.
public class GameTests
{
	public GameTests()
	{
		// xUnit builds a new instance for every fact, so Clean runs once before each test.
		Clean();
	}

	[Fact]
	public void RunStart_RoadKeepsGrowingTurnAfterTurn_AndStreetsBehindGoBackToThePool()
	{
		GameController game = StartGame();
		RoadSegment[] first = Road(game.town);
		// The first laid piece must sit on the town's starting anchor, within 1 cm.
		Assert.True(Vector3.Distance(game.town.startingAnchor.position, first[0].transform.position) < 0.01f);
		Assert.Contains(first, s => s is TurnRoadSegment);

		// A long invulnerability keeps damage from ending the run while it waits for three turns.
		game.health.Invulnerability(100f);
		int turns = 0, most = 0;
		bool offRoad = false;
		// The event is static, so the handler is removed in finally; otherwise it would keep
		// counting into later tests.
		EventExtensions.EventDelegate<TurnRoadSegment> entered = t => turns++;
		TurnRoadSegment.EnteredEvent += entered;
		try
		{
			// Waits up to 120 s for the third turn entry. Meanwhile the callback records the
			// largest number of laid pieces seen and whether the robot ever stood on no piece.
			Run(120f, () => turns == 3, () =>
			{
				RoadSegment[] road = Road(game.town);
				most = Mathf.Max(most, road.Length);
				// A single moment with no piece underfoot sets the flag for the rest of the run.
				offRoad |= !road.Any(Underfoot);
			});
		}
		finally
		{
			TurnRoadSegment.EnteredEvent -= entered;
		}
		Assert.Equal(3, turns);
		Assert.False(offRoad);
		// Only the street behind and the current one (with a crossing's two extra pieces) stay laid.
		Assert.InRange(most, 4, 2 * (GameParams.MAX_STREET_LENGTH + 1) + 2);

		// Reset after a crossing also takes back its two extra pieces: the new first street is one
		// straight and its turn.
		Assert.True(Run(120f, () => Road(game.town).Reverse().Skip(2).First() is TurnRoadSegment t && t.CanWalkFront()));
		game.townBuilder.Reset();
		// TakeWhile stops at the first turn, so Single asserts that exactly one straight precedes
		// it after Reset.
		Assert.Single(Road(game.town).TakeWhile(s => !(s is TurnRoadSegment)));
	}

	[Fact]
	public void HeldTrigger_SpendsAmmo_AndKillsTheTargetedMutant()
	{
		GameController game = StartGame();
		// Waits up to 5 s for the spawner to list the first mutant.
		Assert.True(Run(5f, () => ZombieSpawner.ZombiList.Count > 0));
		DWEnemy target = Nearest();
		Assert.True(target.transform.position.z > 35f);
		int bullets = PlayerInfo.bulletsNormal;

		// TriggerPrimaryFire is called as time advances until the target dies, for at most 2 s.
		// The kill must cost ammo, count one kill and earn one coin.
		Assert.True(Run(2f, () => target.isDead, game.weapon.TriggerPrimaryFire));
		Assert.True(PlayerInfo.bulletsNormal < bullets);
		Assert.Equal(1, game.GetZombiesKilled());
		Assert.Equal(1, game.coinsThisRun);
		// 0.8 s after dying, the mutant is inactive and no longer in ZombiList.
		Run(0.8f);
		Assert.False(target.gameObject.activeSelf);
		Assert.DoesNotContain(target, ZombieSpawner.ZombiList);
	}

	[Fact]
	public void ChargedFury_FiresBothGunsWithoutAmmo_ThenEndsWithItsCues()
	{
		// A level-1 Bull in the enabled second slot gives fury a second gun to fire.
		PlayerInfo.SetWeaponLevel(WeaponType.Bull, 1);
		DWEquipmentManager.EnableSecondWeaponSlot();
		DWEquipmentManager.secondWeaponSlot = WeaponType.Bull;
		GameController game = StartGame();
		GSSpecialPowers powers = game.specialPowers;
		Animator robot = PlayerControl.instance.animator;
		int bullets = PlayerInfo.bulletsNormal;

		// With no charge, ActivateFury refuses. At full progress it starts, sets COMBO_FURY and
		// empties furyReady.
		Assert.False(powers.ActivateFury());
		powers.SetFuryProgress(1f);
		Assert.True(powers.ActivateFury());
		Assert.True(robot.GetBool("COMBO_FURY"));
		Assert.Equal(0f, powers.furyReady);
		// FURY_SHOT is still off after 1 s and on by 1.5 s. By then both the primary and secondary
		// shot players have played.
		Run(1f);
		Assert.False(robot.GetBool("FURY_SHOT"));
		Run(0.5f);
		Assert.True(robot.GetBool("FURY_SHOT"));
		Assert.True(Plays(game.weapon.weaponPrimaryShotPlayer) > 0 && Plays(game.weapon.weaponSecondaryShotPlayer) > 0);
		Assert.Equal(game.health.maxHealth, game.health.health);

		// At 7.1 s after activation (1 + 0.5 + 5.6), fury is over: FURY_STOP is set, the animator
		// is back in RUN, the flags are cleared, the multiplier is 1 again and no normal bullets
		// were spent.
		Run(5.6f);
		Assert.True(robot.GetBool("FURY_STOP"));
		Assert.True(robot.GetCurrentAnimatorStateInfo(0).IsName("RUN"));
		Assert.False(powers.furyActive);
		Assert.False(game.weapon.furyActive);
		Assert.Equal(1f, powers.damageMultiplier);
		Assert.Equal(bullets, PlayerInfo.bulletsNormal);
	}

	[Fact]
	public void Mutant_ComesFromThePool_ChasesAndHitsThePlayer_ThenDiesAndGoesBack()
	{
		GameController game = StartGame();
		ZombiContener pool = Find<ZombiContener>();
		Assert.True(Run(5f, () => ZombieSpawner.ZombiList.Count > 0));
		ZombiChildren mutant = (ZombiChildren)Nearest();
		// The mutant is parented under the town's spawnables anchor, so it moves with the road.
		Assert.Same(game.town.spawnablesAnchor, mutant.transform.parent);

		Vector3 start = mutant.transform.localPosition;
		Run(0.5f);
		// Besides moving with the road, it runs at the player along the road.
		Vector3 toPlayer = game.town.spawnablesAnchor.InverseTransformPoint(PlayerControl.instance.transform.position) - start;
		Assert.True(Vector3.Dot(mutant.transform.localPosition - start, toPlayer.normalized) > 0.5f);
		Assert.Equal(1f, mutant.GetComponent<Animator>().GetFloat("RUN"));

		// Nothing is fired here, so the death follows its hit on the player: health drops below
		// max and its particle turns on.
		Assert.True(Run(5f, () => mutant.isDead));
		Assert.True(game.health.health < game.health.maxHealth);
		Assert.True(mutant.particle.activeSelf);
		Assert.Equal(1, game.GetZombiesKilled());
		// A shot that lands while it dies counts no second kill.
		mutant.Damage(100f, 0);
		Assert.Equal(1, game.GetZombiesKilled());
		// Once the death finishes, the mutant is inactive and parented to the pool again.
		Run(0.8f);
		Assert.False(mutant.gameObject.activeSelf);
		Assert.Same(pool.transform, mutant.transform.parent);

		// One the player passed slides back; taken from the pool again, it is no longer behind.
		Assert.True(Run(5f, () => ZombieSpawner.ZombiList.Count > 0));
		mutant = (ZombiChildren)Nearest();
		// It is placed 3 units behind the player along z, and one frame later IsBehind holds.
		mutant.transform.position = PlayerControl.instance.transform.position - new Vector3(0f, 0f, 3f);
		Run(Frame);
		Assert.True(mutant.IsBehind());
		mutant.Kill();
		Run(0.8f);
		// Init takes it out again with the player as its target, and IsBehind is cleared.
		mutant.Init(0, PlayerControl.instance.transform);
		Assert.False(mutant.IsBehind());
	}

	[Fact]
	public void ShotMutant_FlashesItsDamageMaterialBriefly()
	{
		GameController game = StartGame();
		Assert.True(Run(5f, () => ZombieSpawner.ZombiList.Count > 0));
		DWEnemy target = Nearest();
		Renderer body = target.GetComponent<Renderer>();
		Texture flash = target.GetComponent<CSEnemyHitEffect>().whiteTexture;

		game.weapon.TriggerPrimaryFire();
		// One frame after the shot, the body shows the white texture. 0.2 s later the original
		// texture is back.
		Engine.Step(Frame);
		Assert.Same(flash, body.material.mainTexture);
		Run(0.2f);
		Assert.NotSame(flash, body.material.mainTexture);
	}

	[Fact]
	public void Obstacle_BlocksPlacesItsShapeReaches_MovesWithItsPoints_IgnoredWhenDisabled()
	{
		// A 2 by 4 obstacle centred on (5, 0, 10), as the road's straights hold.
		CSObstacle car = new GameObject("obstacle").AddComponent<CSObstacle>();
		// The corners are children of the obstacle at local x 4..6 and z 8..12, so moving the
		// obstacle moves them.
		car.obstaclePoints = new[] { new Vector3(4f, 0f, 8f), new Vector3(6f, 0f, 8f), new Vector3(6f, 0f, 12f), new Vector3(4f, 0f, 12f) }.Select(p =>
		{
			CSObstaclePoint point = new GameObject("point").AddComponent<CSObstaclePoint>();
			point.transform.SetParent(car.transform, false);
			point.transform.localPosition = p;
			return point;
		}).ToArray();
		// A frame is stepped after setup and after moving, before AllowPosition is queried.
		Engine.Step(Frame);
		// (0, 0, 10) is 4 units outside the x = 4 edge, beyond the 0.5 radius.
		Assert.True(CSObstacle.AllowPosition(new Vector3(0f, 0f, 10f), 0.5f));
		// Near the side edge (x = 6): blocked within the radius, free beyond it though inside the
		// bounding circle.
		Assert.False(CSObstacle.AllowPosition(new Vector3(6.2f, 0f, 10f), 0.5f));
		Assert.True(CSObstacle.AllowPosition(new Vector3(7.5f, 0f, 10f), 0.5f));

		// A shift of -5 in x puts the corners at world x -1..1 and z 8..12, which covers (0, 0,
		// 10).
		car.transform.position = new Vector3(-5f, 0f, 0f);
		Engine.Step(Frame);
		Assert.False(CSObstacle.AllowPosition(new Vector3(0f, 0f, 10f), 0.5f));
		car.gameObject.SetActive(false);
		// The position is free again without a frame being stepped, so an inactive obstacle no
		// longer blocks at query time.
		Assert.True(CSObstacle.AllowPosition(new Vector3(0f, 0f, 10f), 0.5f));
	}

	[Fact]
	public void TwoTargetGun_HitsTheTwoNearestMutants_OneShotEffectEach_GoneAfterFourSeconds()
	{
		PlayerInfo.SetWeaponLevel(WeaponType.Bull, 1);
		DWEquipmentManager.firstWeaponSlot = WeaponType.Bull;
		GameController game = StartGame();
		Transform effects = game.weapon.effectsSpawner.parentAnchor.transform;
		// At least three mutants are needed to show that the third is spared.
		Assert.True(Run(5f, () => ZombieSpawner.ZombiList.Count >= 3));
		// Mutants are sorted by z, nearest first, matching the order of the effects' children
		// below.
		DWEnemy[] mutants = ZombieSpawner.ZombiList.OrderBy(z => z.transform.position.z).ToArray();

		game.weapon.TriggerPrimaryFire();
		Engine.Step(Frame);
		Assert.Equal(new[] { true, true, false }, mutants.Take(3).Select(z => z.isDead));
		Assert.Equal(2, effects.childCount);
		for (int i = 0; i < 2; i++)
		{
			Transform effect = effects.GetChild(i);
			// Each effect must face its mutant within about 1.8 degrees (cos > 0.9995).
			Assert.True(Vector3.Dot((mutants[i].transform.position - effect.position).normalized, effect.forward) > 0.9995f);
		}
		Run(4f);
		Assert.Equal(0, effects.childCount);
	}

	[Fact]
	public void GameScene_TurnsItsSkybox_AndDrivesTheHologrids()
	{
		GameController game = StartGame();
		Material sky = RenderSettings.skybox;
		float start = sky.GetFloat("_Rotation");
		Assert.Contains(start, new[] { 0f, 90f, 180f });
		GSSkyboxController skybox = Find<GSSkyboxController>();
		// Two consecutive 30 degree calls leave _Rotation only 30 above its start, so the second
		// call does not add to the first.
		skybox.Rotate(30f);
		skybox.Rotate(30f);
		Assert.Equal(start + 30f, sky.GetFloat("_Rotation"));

		CSHologridsController grids = CSHologridsController.instance;
		Material left = grids.leftHologrid.GetComponent<MeshRenderer>().material;
		grids.ActivateLeftHologrid(0.6f);
		Assert.Equal(0.6f, left.GetFloat("_Static"));
		Assert.True(grids.IsLeftHologridActive());
		grids.DisableHologrids();
		// While the grids are disabled, activating the right grid leaves it inactive and not
		// reported as active.
		grids.ActivateRightHologrid(0.6f);
		Assert.False(grids.rightHologrid.activeSelf || grids.IsRightHologridActive());
		grids.EnableHologrids();
		Assert.True(grids.rightHologrid.activeSelf);
		// Enabling the grids shows the right grid again, and the left material's _Static is back
		// at 0.
		Assert.Equal(0f, left.GetFloat("_Static"));
	}

	[Fact]
	public void SpinningLoader_TurnsItsSpinner_AndLevelInfoHidesFromLevelFive()
	{
		GameObject loader = new GameObject("loader", typeof(RectTransform));
		GameObject spinner = new GameObject("spinner", typeof(RectTransform), typeof(Image));
		spinner.transform.SetParent(loader.transform, false);
		CSSpinningLoader spinning = loader.AddComponent<CSSpinningLoader>();
		spinning.SpinOneTime();
		spinning.SpinOneTime();
		// Two SpinOneTime calls leave the child spinner at 90 degrees on z, compared to three
		// decimal places.
		Assert.Equal(90f, spinner.transform.localEulerAngles.z, 3);

		GameObject hiderObject = new GameObject("hider");
		// The object is inactive while the component is added, so the button is assigned before
		// activation.
		hiderObject.SetActive(false);
		CSLevelInfoHider hider = hiderObject.AddComponent<CSLevelInfoHider>();
		hider.levelInfoButtonObject = new GameObject("levelInfo");
		hiderObject.SetActive(true);
		Assert.True(hider.levelInfoButtonObject.activeSelf);
		PlayerPrefs.SetInt("player.xp", 1000);
		PlayerInfo.Load();
		// Once 1000 xp are loaded from prefs, toggling the object off and on is what makes the
		// hider hide the button.
		hiderObject.SetActive(false);
		hiderObject.SetActive(true);
		Assert.False(hider.levelInfoButtonObject.activeSelf);
	}

	[Fact]
	public void RobotSupportAndVoiceSounds_FollowOverheatOutOfAmmoGrenadeAndDeath()
	{
		GameController game = StartGame();
		GSRobotSoundManager sounds = game.weapon.soundManager;
		AudioSource robot = sounds.GetComponent<AudioSource>();
		CSCharacterVoicecast voice = CSCharacterVoicecast.instance;
		GSSupportsSoundManager supports = Find<GSSupportsSoundManager>();

		// Fires for at most 3 s until the primary gun can no longer shoot. The robot plays its
		// overheat clip and the voice plays its cooldown line.
		Run(3f, () => !game.weapon.primaryCanShoot, game.weapon.TriggerPrimaryFire);
		Assert.Same(sounds.overheatClip, robot.lastPlayed);
		Assert.Same(voice.cooldown, voice.audioSource.lastPlayed);

		Run(5f);
		// After 5 s and with zero normal bullets, a trigger pull makes the voice play its no-ammo
		// line.
		PlayerInfo.bulletsNormal = 0;
		game.weapon.TriggerPrimaryFire();
		Engine.Step(Frame);
		Assert.Same(voice.noAmmo, voice.audioSource.lastPlayed);

		// One grenade support lets TriggerRocket play the supports' rocket clip.
		PlayerInfo.AddSupport(SupportType.Grenade, 1);
		game.weapon.TriggerRocket();
		Engine.Step(Frame);
		Assert.Same(supports.rocketClip, supports.GetComponent<AudioSource>().lastPlayed);

		// The grenade shields the robot for 1.51 s.
		Run(1.6f);
		// After waiting 1.6 s, past the 1.51 s shield, 1000 damage kills the robot and plays its
		// death clip.
		game.DamagePlayer(1000f);
		Assert.Same(sounds.deathClip, robot.lastPlayed);
	}

	[Fact]
	public void RunEnd_ShowsTheSummary_AgainReplaysForOneEnergy_NextGoesToTheMenu()
	{
		// Chapter 1 is selected so the summary shows a stage name and rewards.
		DWChapters.selectedChapter = DWChapters.GetChapterById(1);
		GameController game = StartGame();
		// 40 run coins go through UpdateCoins before the wallet is sampled. It must be 40 higher
		// once the summary shows.
		game.coinsThisRun = 40;
		game.UpdateCoins();
		int coins = PlayerInfo.Coins;
		// Health is cut to 10 so the run can end within the 10 s wait.
		game.health.health = 10f;
		Assert.True(Run(10f, () => game.popupRunTasksSummary.gameObject.activeSelf));

		GSPopupRunTasksSummary summary = game.popupRunTasksSummary;
		Assert.Equal("DOWNTOWN", summary.textStageName.text);
		Assert.Equal(new[] { "2000", "500" }, summary.textsRewardsAmount.Take(2).Select(t => t.text));
		Assert.All(summary.tasks, t => Assert.True(t.gameObject.activeSelf));
		Assert.True(summary.buttonAgain.activeSelf);
		Assert.Equal(coins + 40, PlayerInfo.Coins);

		int energy = DWEnergyManager.energy;
		// AgainClick costs one energy and replaces GameController.instance with a new controller.
		game.AgainClick();
		Assert.Equal(energy - 1, DWEnergyManager.energy);
		Assert.NotSame(game, GameController.instance);
		Engine.Step(Frame);
		// After a frame, the new controller's NextClick leads to the Menu scene.
		GameController.instance.NextClick();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SurvivalRunEnd_SummaryNamesSurvival_WithoutTasksOrRewards()
	{
		GameController game = StartGame();
		// No chapter is selected here. Max-health damage brings up the summary at once, with no
		// time stepped.
		game.DamagePlayer(game.health.maxHealth);
		GSPopupRunTasksSummary summary = game.popupRunTasksSummary;
		Assert.True(summary.gameObject.activeSelf);
		Assert.Equal("SURVIVAL", summary.textStageName.text);
		Assert.DoesNotContain(summary.tasks, t => t.gameObject.activeSelf);
		Assert.DoesNotContain(summary.imagesRewards, i => i.gameObject.activeSelf);
	}

	[Fact]
	public void LevelCompletedPopup_ShowsTheChaptersTwoRewards_AndAsksForItsTutorialStep()
	{
		// The pref is set before StartGame so the tutorial starts at ClickHideFirstCompleted.
		PlayerPrefs.SetInt("tutorialStep", (int)GSTutorialController.TutorialStep.ClickHideFirstCompleted);
		StartGame();
		// FindObjectsOfTypeAll also returns inactive objects, which is how the hidden popup is
		// found.
		GSPopupLevelCompleted popup = Resources.FindObjectsOfTypeAll<GSPopupLevelCompleted>().First();
		popup.Setup(DWChapters.GetChapterById(2));
		popup.Show();
		Assert.Equal(new[] { "CRYSTALS", "100", "PIERCING BULLETS", "300" },
			new[] { popup.textReward1Name.text, popup.textReward1Amount.text, popup.textReward2Name.text, popup.textReward2Amount.text });
		Assert.True(GSTutorialController.instance.IsTutorialActive());
		// Its second step, asked for while the first is on screen, follows the tap on the first.
		GSTutorialController.instance.OnClickHint();
		Assert.True(GSTutorialController.instance.IsTutorialActive());
		Assert.Equal(GSTutorialController.TutorialStep.ClickHideSecondCompleted, GSTutorialController.instance.GetCurrentStep());
		// A second tap ends the tutorial and moves on to ClickUpgradeFirstWeapon.
		GSTutorialController.instance.OnClickHint();
		Assert.False(GSTutorialController.instance.IsTutorialActive());
		Assert.Equal(GSTutorialController.TutorialStep.ClickUpgradeFirstWeapon, GSTutorialController.instance.GetCurrentStep());
	}

	// ---- helpers ----

	static DWEnemy Nearest()
	{
		// Smallest world z comes first.
		return ZombieSpawner.ZombiList.OrderBy(z => z.transform.position.z).First();
	}

	static RoadSegment[] Road(Town town)
	{
		// GetComponentsInChildren returns only active pieces by default, in hierarchy order, so
		// the tests read the array as the laid road from start to end.
		return town.GetComponentsInChildren<RoadSegment>();
	}

	/// Whether the robot stands on this piece: inside its length (a turn's is twice its turning
	/// point) and its width.
	static bool Underfoot(RoadSegment s)
	{
		// Allows half a unit past either end and 5.5 units on either side of the centre line. For
		// example, a straight whose next anchor is at z 20 accepts local z from -0.5 to 20.5.
		Vector3 p = s.transform.InverseTransformPoint(PlayerControl.instance.transform.position);
		float length = s is TurnRoadSegment turn ? 2f * turn.turningPoint.localPosition.z : s.nextStraightSegmentAnchor.localPosition.z;
		return p.z >= -0.5f && p.z <= length + 0.5f && Mathf.Abs(p.x) <= 5.5f;
	}

	static int Plays(GSPlaySound player)
	{
		AudioSource source = player.GetComponent<AudioSource>();
		// A player without an AudioSource counts as zero plays.
		return source == null ? 0 : source.playCount;
	}
}
