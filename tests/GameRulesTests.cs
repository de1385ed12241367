/*
 * Xunit tests of the game's rules. The constructor cleans the world before every test. Most tests
 * load the Game scene through StartGame and drive it frame by frame with Run or Engine.Step,
 * pressing inputs such as TriggerPrimaryFire on each frame. They then assert on the counters the
 * game keeps: bullets, heat, supports, coins, kills and the robot's animator flags. The voice-line
 * and turn-piece tests build their own bare objects instead of a scene and step the engine by
 * hand. Part and Kind at the end are small builders and readers shared by those tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

// The rules the game run rests on: heat and cooling, buying and sparing ammo, the supports, the
// powers' timers and refusals, the voice lines' limits, the turn pieces and the kinds of street.
public class GameRulesTests
{
	public GameRulesTests()
	{
		// Xunit builds a new instance for each test, so every test starts from a cleaned engine,
		// prefs and player state.
		Clean();
	}

	[Fact]
	public void Heat_TenShotsOverheat_ShortPausesKeepTheHeat_TheLockHoldsUntilCooledToZero()
	{
		GSWeapon gun = StartGame().weapon;
		int bullets = PlayerInfo.bulletsNormal;
		// The trigger is pressed every frame until three bullets are gone. The 0.3 heat asserted
		// next means 0.1 per shot, so ten shots reach the full 1.
		Assert.True(Run(2f, () => bullets - PlayerInfo.bulletsNormal == 3, gun.TriggerPrimaryFire));
		// Cooling waits the calming delay (0.2 s) and one shot's time (0.25 s) after the last shot.
		Run(0.3f);
		// 0.3 s idle is under the 0.45 s wait, so nothing has cooled yet. The next 0.4 s brings
		// the idle time to 0.7 s, past the wait.
		Assert.Equal(0.3f, gun.primaryHeat, 3);
		Run(0.4f);
		Assert.True(gun.primaryHeat < 0.3f);

		// The lock is reached at exactly full heat.
		Assert.True(Run(4f, () => !gun.primaryCanShoot, gun.TriggerPrimaryFire));
		Assert.Equal(1f, gun.primaryHeat);
		float overheated = Time.time;
		int spent = bullets - PlayerInfo.bulletsNormal;
		// Held on: nothing fires until the overheat delay (2 s) and one shot's time have passed and
		// the heat has fallen to zero at 1 a second.
		Run(2.2f, null, gun.TriggerPrimaryFire);
		// 2.2 s is still under the 2.25 s of delay plus one shot's time, so the heat has not begun
		// to fall.
		Assert.Equal(1f, gun.primaryHeat);
		Assert.True(Run(2f, () => bullets - PlayerInfo.bulletsNormal > spent, gun.TriggerPrimaryFire));
		// 2.25 s of waiting plus 1 s of cooling from 1 to 0 puts the next shot near 3.25 s. The
		// range allows for whole frames.
		Assert.InRange(Time.time - overheated, 3.2f, 3.35f);

		// The no-overheat power lifts a lock that is on.
		Assert.True(Run(4f, () => !gun.primaryCanShoot, gun.TriggerPrimaryFire));
		// The lock is on here, so a shot within 0.5 s shows the power lifted it.
		gun.ActivateNoOverheat();
		spent = bullets - PlayerInfo.bulletsNormal;
		Assert.True(Run(0.5f, () => bullets - PlayerInfo.bulletsNormal > spent, gun.TriggerPrimaryFire));
	}

	[Fact]
	public void NoOverheatingReward_KeepsTheGunCold()
	{
		// The reward is given before the scene loads, so the run starts with it.
		PlayerInfo.Award(new GSReward(GSRewardType.NoOverheating, 1));
		GSWeapon gun = StartGame().weapon;
		int bullets = PlayerInfo.bulletsNormal;
		Run(4f, null, gun.TriggerPrimaryFire);
		// More than ten shots is enough to overheat an ordinary gun, yet the heat stays at zero.
		Assert.True(bullets - PlayerInfo.bulletsNormal > 10);
		Assert.Equal(0f, gun.primaryHeat);
		Assert.True(gun.primaryCanShoot);
	}

	[Fact]
	public void OutOfAmmo_BuysAPackWithTheRunsCoins_ButNotWhenShort()
	{
		GameController game = StartGame();
		PlayerInfo.bulletsNormal = 0;
		game.coinsThisRun = 9;
		game.weapon.TriggerPrimaryFire();
		Engine.Step(Frame);
		Assert.Equal(0, PlayerInfo.bulletsNormal);
		Assert.Equal(9, game.coinsThisRun);
		// Zero heat shows no shot went out, and the 9 coins are untouched.
		Assert.Equal(0f, game.weapon.primaryHeat);

		game.coinsThisRun = 150;
		game.weapon.TriggerPrimaryFire();
		Engine.Step(Frame);
		// With 150 coins one pack is bought and one of its bullets fired at once, hence the pack
		// size minus one.
		Assert.Equal(DWShopInfo.bulletAmountInPack[BulletType.Basic] - 1, PlayerInfo.bulletsNormal);
		Assert.Equal(150 - DWShopInfo.bulletPriceNormal[BulletType.Basic], game.coinsThisRun);
	}

	[Fact]
	public void OutOfBulletsAboveTheLevel_FallsBackToBasicBullets_AndEquipsThem()
	{
		DWEquipmentManager.EquipAmmo(BulletType.Piercing);
		GameController game = StartGame();
		game.coinsThisRun = 1000;
		int bullets = PlayerInfo.bulletsNormal;
		// With piercing bullets equipped, the first press spends neither bullets nor coins. It
		// only moves the slot to basic bullets.
		game.weapon.TriggerPrimaryFire();
		Engine.Step(Frame);
		Assert.Equal(BulletType.Basic, DWEquipmentManager.bulletSlot);
		Assert.Equal(bullets, PlayerInfo.bulletsNormal);
		Assert.Equal(1000, game.coinsThisRun);
		game.weapon.TriggerPrimaryFire();
		Engine.Step(Frame);
		// The second press fires a basic bullet.
		Assert.Equal(bullets - 1, PlayerInfo.bulletsNormal);
	}

	[Fact]
	public void InfiniteAmmo_SparesBasicBulletsForThirtySeconds_TryModeSparesEveryKind()
	{
		PlayerInfo.AddSupport(SupportType.InfiniteAmmo, 1);
		GameController game = StartGame();
		// Invulnerability keeps the robot alive through the 31 seconds this test runs.
		game.health.Invulnerability(100f);
		DWSupportManager.UseSupport(SupportType.InfiniteAmmo);
		Assert.Equal(0, PlayerInfo.GetSupportAmount(SupportType.InfiniteAmmo));
		int bullets = PlayerInfo.bulletsNormal;
		Run(2f, null, game.weapon.TriggerPrimaryFire);
		Assert.True(game.weapon.primaryHeat > 0f);
		// Rising heat shows shots went out, yet no basic bullet was spent.
		Assert.Equal(bullets, PlayerInfo.bulletsNormal);
		Run(28.5f);
		// 2 s + 28.5 s puts this burst 30.5 s after the support was used, past its 30 s, so
		// bullets are spent again.
		Run(0.5f, null, game.weapon.TriggerPrimaryFire);
		Assert.True(PlayerInfo.bulletsNormal < bullets);

		// Clean runs again so the try-mode half starts from fresh state.
		Clean();
		TryModeInfo.tryModeActive = true;
		DWEquipmentManager.EquipAmmo(BulletType.Piercing);
		game = StartGame();
		Run(1f, null, game.weapon.TriggerPrimaryFire);
		Assert.True(game.weapon.primaryHeat > 0f);
		// The heat shows piercing shots were fired while the piercing count reads zero.
		Assert.Equal(0, PlayerInfo.bulletsPiercing);
	}

	[Fact]
	public void Grenade_KillsEveryLiveMutantAfterHalfASecond_MolotovBurnsThem_EachSpendsItsSupport()
	{
		GameController game = StartGame();
		game.health.Invulnerability(100f);
		PlayerInfo.AddSupport(SupportType.Grenade, 1);
		PlayerInfo.AddSupport(SupportType.Molotov, 1);
		// Two mutants must be alive before the throws, so the kill checks have something to kill.
		Assert.True(Run(5f, () => ZombieSpawner.ZombiList.Count >= 2));
		DWEnemy[] mutants = ZombieSpawner.ZombiList.ToArray();
		int bullets = PlayerInfo.bulletsNormal;

		game.weapon.TriggerRocket();
		game.weapon.TriggerWave();
		// Both throws were pressed in the same frame, but after 0.4 s only the grenade is spent.
		Run(0.4f, null, game.weapon.TriggerPrimaryFire);
		Assert.Equal(0, PlayerInfo.GetSupportAmount(SupportType.Grenade));
		Assert.Equal(1, PlayerInfo.GetSupportAmount(SupportType.Molotov));
		Assert.DoesNotContain(mutants, z => z.isDead);
		// The grenade also holds the guns back for its half second.
		Assert.Equal(bullets, PlayerInfo.bulletsNormal);
		// 0.4 s + 0.15 s = 0.55 s, just past the grenade's half second.
		Run(0.15f);
		Assert.All(mutants, z => Assert.True(z.isDead));
		Assert.True(game.weapon.meteor.activeSelf);

		// A fresh mutant is awaited so the molotov has a live target.
		Assert.True(Run(10f, () => ZombieSpawner.ZombiList.Count >= 1));
		mutants = ZombieSpawner.ZombiList.ToArray();
		game.weapon.TriggerWave();
		Run(0.3f);
		Assert.Equal(0, PlayerInfo.GetSupportAmount(SupportType.Molotov));
		Assert.All(mutants, z => Assert.True(z.isDead));
		Assert.True(game.weapon.wave.activeSelf);

		// With none owned the throw is refused and its input dropped, not kept for a later grenade.
		game.weapon.TriggerRocket();
		Run(0.1f);
		Assert.Equal(0, PlayerInfo.GetSupportAmount(SupportType.Grenade));
		PlayerInfo.AddSupport(SupportType.Grenade, 1);
		// 0.6 s is past the grenade's half second, so a kept input would have spent the new
		// grenade by now.
		Run(0.6f);
		Assert.Equal(1, PlayerInfo.GetSupportAmount(SupportType.Grenade));
	}

	[Fact]
	public void Powers_RefuseUnchargedOrWhileAnotherRuns_FlyShieldsAndLandsWithItsCues_PunchStunsAll()
	{
		GameController game = StartGame();
		GSSpecialPowers powers = game.specialPowers;
		Animator robot = PlayerControl.instance.animator;
		// With no charge the fly power is refused.
		Assert.False(powers.ActivateFly());
		powers.SetFlyProgress(1f);
		powers.SetPunchProgress(1f);
		Assert.True(powers.ActivateFly());
		// Punch is charged, yet it is refused while the flight runs.
		Assert.False(powers.ActivatePunch());
		Assert.True(robot.GetBool("COMBO_FLY"));

		// In flight the robot takes no damage and its guns are held back.
		game.DamagePlayer(50f);
		// 50 damage leaves health at its maximum during flight.
		Assert.Equal(game.health.maxHealth, game.health.health);
		int bullets = PlayerInfo.bulletsNormal;
		Run(0.5f, null, game.weapon.TriggerPrimaryFire);
		Assert.Equal(bullets, PlayerInfo.bulletsNormal);
		// Landing can be forced only once a fifth of the flight is over.
		powers.ForceLanding();
		// About half a second into the flight the first forced landing is too early, so FLY_END
		// stays off.
		Run(0.6f);
		Assert.False(robot.GetBool("FLY_END"));
		// Some 1.1 s into the flight, the second forced landing is accepted.
		powers.ForceLanding();
		Run(0.35f);
		Assert.True(robot.GetBool("FLY_END") && robot.GetBool("LANDING_ON_GROUND") && robot.GetBool("LANDING_STOP"));
		// The landing cues are set while the flight is still counted active; it ends within the
		// next 0.2 s.
		Assert.True(powers.flyActive);
		Run(0.2f);
		Assert.False(powers.flyActive);
		Assert.True(robot.GetCurrentAnimatorStateInfo(0).IsName("RUN"));
		// The flight's damage reduction is back to none once it ends.
		Assert.Equal(1f, powers.damageReductionMultiplier);

		Assert.True(Run(5f, () => ZombieSpawner.ZombiList.Count >= 2));
		DWEnemy[] mutants = ZombieSpawner.ZombiList.ToArray();
		Assert.True(powers.ActivatePunch());
		Assert.True(robot.GetBool("COMBO_WAVE") && robot.GetBool("POWER_PUNCH"));
		// Whole steps of 0.1 s expect the punch to kill between 0.1 s and 0.2 s in, and to end by
		// 0.35 s.
		Engine.Step(0.1f);
		Assert.DoesNotContain(mutants, z => z.isDead);
		Engine.Step(0.1f);
		Assert.All(mutants, z => Assert.True(z.isDead));
		Engine.Step(0.15f);
		Assert.False(powers.punchActive || robot.GetBool("POWER_PUNCH"));
	}

	[Fact]
	public void Powers_ChargeOverTheRun_ButTheTutorialOnlyFillsItsCurrentStepsPower()
	{
		GameController game = StartGame();
		game.health.Invulnerability(100f);
		Run(40f);
		// Punch is full within 40 s.
		Assert.Equal(1f, game.specialPowers.punchReady);
		// Fly at 40/60 ≈ 0.67 and fury at 40/120 ≈ 0.33 mean they fill over 60 s and 120 s. These
		// are checked to one decimal.
		Assert.Equal(40f / 60f, game.specialPowers.flyReady, 1);
		Assert.Equal(40f / 120f, game.specialPowers.furyReady, 1);

		Clean();
		// The saved tutorial step is set before the scene loads, so the run starts inside the
		// tutorial.
		PlayerPrefs.SetInt("tutorialStep", (int)GSTutorialController.TutorialStep.ClickSpecialPowerFury);
		game = StartGame();
		Run(5f);
		// After 5 s only fury, the power of this step, is full; fly and punch stay empty.
		Assert.Equal(new[] { 0f, 1f, 0f }, new[] { game.specialPowers.flyReady, game.specialPowers.furyReady, game.specialPowers.punchReady });
	}

	[Fact]
	public void VoiceLines_WaitForTheLastLine_TheirOwnCooldown_AndTheirCapInAMinute()
	{
		GameObject robot = new GameObject("voice");
		// The object stays inactive while the voicecast's fields are filled. It is activated only
		// once they are set.
		robot.SetActive(false);
		CSCharacterVoicecast voice = robot.AddComponent<CSCharacterVoicecast>();
		AudioSource source = voice.audioSource = robot.AddComponent<AudioSource>();
		// AudioClip length is samples over frequency. noAmmo is 100/100 = 1 s long and cooldown is
		// 10/100 = 0.1 s.
		voice.noAmmo = AudioClip.Create("noAmmo", 100, 1, 100, false);
		voice.cooldown = AudioClip.Create("cooldown", 10, 1, 100, false);
		voice.incomingWave = new[] { voice.cooldown };
		robot.SetActive(true);

		voice.Play(CSCharacterVoicecast.VoicecastType.NoAmmo);
		Engine.Step(0.5f);
		voice.Play(CSCharacterVoicecast.VoicecastType.Cooldown);
		// At 0.5 s the one-second NoAmmo line is still playing, so Cooldown is refused.
		Assert.Equal(1, source.playCount);
		Engine.Step(0.6f);
		voice.Play(CSCharacterVoicecast.VoicecastType.Cooldown);
		// At 1.1 s the NoAmmo line is over, so Cooldown plays.
		Assert.Equal(2, source.playCount);
		// NoAmmo waits 3 s before it may play again.
		Engine.Step(1f);
		voice.Play(CSCharacterVoicecast.VoicecastType.NoAmmo);
		Engine.Step(1.1f);
		voice.Play(CSCharacterVoicecast.VoicecastType.NoAmmo);
		// NoAmmo at 2.1 s is under 3 s after its first play and is refused. At 3.2 s it plays.
		Assert.Equal(3, source.playCount);
		// A line refused for its own cooldown leaves the others free.
		Engine.Step(2f);
		voice.Play(CSCharacterVoicecast.VoicecastType.NoAmmo);
		voice.Play(CSCharacterVoicecast.VoicecastType.Cooldown);
		// At 5.2 s NoAmmo, last played at 3.2 s, is refused, but Cooldown still plays.
		Assert.Equal(4, source.playCount);

		// IncomingWave: every 10 s, at most three times in the minute after its first play.
		Engine.Step(2f);
		// Plays at 0, 10.5 and 21 s pass the 10 s cooldown. The fourth, at 31.5 s, is over the cap
		// of three: 4 + 3 = 7.
		for (int i = 0; i < 4; i++)
		{
			voice.Play(CSCharacterVoicecast.VoicecastType.IncomingWave);
			Engine.Step(10.5f);
		}
		Assert.Equal(7, source.playCount);
		Engine.Step(20f);
		// This play comes 42 s + 20 s = 62 s after the first, outside its minute, so the cap no
		// longer holds.
		voice.Play(CSCharacterVoicecast.VoicecastType.IncomingWave);
		Assert.Equal(8, source.playCount);
	}

	[Fact]
	public void TurnPiece_PrefersLiveExits_FallsBackOnItsSide_ResetRestoresAndRearmsTheMissedTurn()
	{
		TurnRoadSegment turn = new GameObject("turn").AddComponent<TurnRoadSegment>();
		Transform straight = Part(turn, "straight"), left = Part(turn, "left"), right = Part(turn, "right");
		turn.nextStraightSegmentAnchor = straight;
		turn.nextLeftSegmentAnchor = left;
		turn.nextRightSegmentAnchor = right;
		turn.midlePoint = Part(turn, "middle").gameObject.AddComponent<MidlePoint>();
		turn.type = RoadSegment.Type.Crossing;
		// One frame is stepped so the new component has run before the checks.
		Engine.Step(Frame);

		Assert.Same(straight, turn.GetNextSegmentAnchor());
		turn.nextStraightSegmentAnchor = null;
		// With the straight exit cleared, the left one is preferred.
		Assert.Same(left, turn.GetNextSegmentAnchor());
		turn.nextLeftSegmentAnchor = null;
		turn.nextRightSegmentAnchor = null;
		// With every exit field cleared, the piece still answers by its Side. The default gives
		// the straight anchor, RIGHT gives the right one, and an explicit Direction.Left gives the
		// left one.
		Assert.Same(straight, turn.GetNextSegmentAnchor());
		turn.Side = ChoseStreat.ChoseSide.RIGHT;
		Assert.Same(right, turn.GetNextSegmentAnchor());
		Assert.Same(left, turn.GetNextSegmentAnchor(Direction.Left));
		turn.nextRightSegmentAnchor = right;
		// Only the right exit is live again, so only a right turn is possible.
		Assert.True(turn.CanTurnRight() && !turn.CanTurnLeft());

		int missed = 0, exited = 0;
		EventExtensions.EventDelegate miss = () => missed++, exit = () => exited++;
		TurnRoadSegment.TurnMissedEvent += miss;
		TurnRoadSegment.FinalTurnExitedEvent += exit;
		// The events are static, so the handlers are removed in finally; otherwise they would
		// outlive this test even when it fails.
		try
		{
			turn.PlayerReachedTurnThreshold();
			turn.PlayerReachedTurnThreshold();
			turn.PlayerLeftSegment();
			turn.shouldCleanAfterItself = true;
			turn.PlayerLeftSegment();
			turn.type = RoadSegment.Type.CornerLeft;
			turn.midlePoint.transform.SetParent(null);
			turn.Reset();
			turn.PlayerReachedTurnThreshold();
			turn.PlayerLeftSegment();
		}
		finally
		{
			TurnRoadSegment.TurnMissedEvent -= miss;
			TurnRoadSegment.FinalTurnExitedEvent -= exit;
		}
		// The counts cover every call in the try block. Reset is expected to rearm the miss, so
		// the threshold call after it counts again.
		Assert.Equal(2, missed);
		Assert.Equal(1, exited);
		// Reset brings back the exits, the Crossing type and the middle point's parent that were
		// changed above.
		Assert.Equal(new[] { straight, left, right }, new[] { turn.nextStraightSegmentAnchor, turn.nextLeftSegmentAnchor, turn.nextRightSegmentAnchor });
		Assert.Equal(RoadSegment.Type.Crossing, turn.type);
		Assert.Same(turn.transform, turn.midlePoint.transform.parent);
	}

	[Fact]
	public void ChapterRoad_HasTheLengthItsMutantsNeed_ItsEndReachesTheSafeZone()
	{
		DWChapter chapter = DWChapters.selectedChapter = DWChapters.GetChapterById(1);
		// The hook runs before the first frame, so the road is laid for three mutants.
		GameController game = StartGame(g => g.zombieSpawner.levelMutants = 3);
		RoadSegment[] road = game.town.GetComponentsInChildren<RoadSegment>();
		Assert.Equal(new[] { "Straight", "Straight", "Straight", "Straight", "End" }, road.Select(Kind));
		Assert.False(chapter.safeZoneReached());

		// The run ends when the summary popup shows. Health above zero means the robot reached it
		// alive.
		Assert.True(Run(30f, () => game.popupRunTasksSummary.gameObject.activeSelf));
		Assert.True(game.health.health > 0f);
		Assert.True(chapter.safeZoneReached());
		Assert.True(game.popupRunTasksSummary.objectTickLevelCompleted.activeSelf);
	}

	[Fact]
	public void Downtown_PlayedToItsEnd_SpendingAllItsCoinsOnAmmo_HoldsItsMutants_IsCompleted_AndOpensHarbor()
	{
		DWChapter chapter = DWChapters.selectedChapter = DWChapters.GetChapterById(1);
		// Two runs in a row, every mutant shot: each level holds exactly its mutants, and they come
		// along its road, so the run lasts long enough for the fly power to charge.
		for (int run = 0; run < 2; run++)
		{
			// Clean is not called between the two runs, so the chapter's progress carries from the
			// first run into the second.
			GameController game = StartGame();
			game.health.Invulnerability(1000f);
			Assert.True(Run(300f, () => game.popupRunTasksSummary.gameObject.activeSelf, () =>
			{
				game.weapon.TriggerPrimaryFire();
				// Whenever the run's coins cover a basic pack it is bought, so no coin is left at
				// the end.
				if (game.coinsThisRun >= DWShopInfo.bulletPriceNormal[BulletType.Basic])
					game.weapon.BuyBulletsWithClick();
			}));
			// Every mutant the level holds was killed.
			Assert.Equal(game.zombieSpawner.levelMutants, game.GetZombiesKilled());
			Assert.Equal(1f, game.specialPowers.flyReady);
			// Every coin of the run went on ammo, and still counts as collected.
			Assert.Equal(0, game.coinsThisRun);
			Assert.True(chapter.isCompleted());
		}
		// Completing the first chapter opens the second.
		Assert.True(DWChapters.GetChapterById(2).isUnlocked());
	}

	[Fact]
	public void TutorialRoad_IsThreeStraightsAndARightTurn_ThenItsEnd()
	{
		DWChapters.selectedChapter = DWChapters.GetChapterById(DWChapters.TUTORIAL_ID);
		GameController game = StartGame();
		RoadSegment[] road = game.town.GetComponentsInChildren<RoadSegment>();
		Assert.Equal(new[] { "Straight", "Straight", "Straight", "TurnCornerRight" }, road.Select(Kind));
		TurnRoadSegment turn = (TurnRoadSegment)road[3];
		// The fifth segment appears once the run has gone on far enough.
		Assert.True(Run(10f, () => game.town.GetComponentsInChildren<RoadSegment>().Length > 4));
		RoadSegment end = game.town.GetComponentsInChildren<RoadSegment>()[4];
		Assert.Equal("End", Kind(end));
		// The end piece sits within 0.01 of the turn's right anchor.
		Assert.True(Vector3.Distance(turn.nextRightSegmentAnchor.position, end.transform.position) < 0.01f);
	}

	static Transform Part(Component owner, string name)
	{
		Transform t = new GameObject(name).transform;
		// SetParent without keeping the world pose leaves the part at its owner's origin.
		t.SetParent(owner.transform, false);
		return t;
	}

	static string Kind(RoadSegment s)
	{
		// Instantiate appends "(Clone)" to a copy's name, so stripping it gives the kind the
		// segment was copied from.
		return s.name.Replace("(Clone)", "");
	}
}
