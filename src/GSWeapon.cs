/*
 * Runs the robot's weapons each frame: turns queued fire requests into shots limited by a shared
 * time budget, per-weapon heat and ammo, and applies damage to zombies picked by the spawner.
 * Setup copies the equipped slots, computes effective stats from the upgrade table and several
 * multiplier sources, and then calls Reset. After SetRunning(true), Update picks one mode per
 * frame: a fury burst, a pending punch, or normal firing. Normal firing refills the budget, runs
 * grenade and molotov countdowns, fires the guns, and then cools them. The static upgrade table is
 * indexed by weapon enum value, and the last shot's hit clip is shared statically.
 */
using UnityEngine;
using System.Collections.Generic;


public class GSWeapon : MonoBehaviour
{
	// Static members
	public const float OVERHEAT = 1.0f;
	/// <summary>
	/// Seconds between starting a grenade and its effect in RocketShot.
	/// </summary>
	public const float ROCKET_TIMER = 0.5f;
	/// <summary>
	/// Seconds of shooting budget that a grenade takes away, so normal fire pauses about this long.
	/// </summary>
	public const float ROCKET_DURATION = 0.51f;
	public const float WAVE_TIMER = 0.2f;
	public const float WAVE_DURATION = 0.80f;
	/// <summary>
	/// Static, so every instance shares one range; SetWeaponRange overwrites it for all of them.
	/// </summary>
	public static float MAX_DISTANCE = 110.0f;
	/// <summary>
	/// Bit mask for layer 12, given to Physics.OverlapSphere so explosions only gather colliders on
	/// that layer.
	/// </summary>
	private const int ZOMBIE_LAYER = 1 << 12;

	// Signals for events
	public delegate void OnWeaponChange(int type, WeaponType weapon);
	/// <summary>
	/// Static event raised by WeaponChangeEvent, with slot 0 for primary and 1 for secondary as the
	/// test cyclers pass it.
	/// </summary>
	public static event OnWeaponChange onWeaponChange;

	// Params
	private WeaponType primaryWeapon;
	private float primaryDamage;
	private float primaryFireRate;
	private float primaryHeatingRate;
	public float primaryCalmingRate;
	private float primaryCalmingDelay;
	private float primaryOverheatDelay;
	/// <summary>
	/// Ranges from 0 up to OVERHEAT; it rises per shot and falls in CalmingAndTiming.
	/// </summary>
	public float primaryHeat;
	/// <summary>
	/// Counts down each normal frame; cooling only starts once it is at or below zero.
	/// </summary>
	public float primaryCalmingTimer;
	public bool primaryCanShoot;
	private BulletType primaryBullets;
	private bool primaryInput;

	private WeaponType secondaryWeapon;
	private float secondaryDamage;
	private float secondaryFireRate;
	private float secondaryHeatingRate;
	public float secondaryCalmingRate;
	private float secondaryCalmingDelay;
	private float secondaryOverheatDelay;
	public float secondaryHeat;
	public float secondaryCalmingTimer;
	public bool secondaryCanShoot;
	private BulletType secondaryBullets;
	private bool secondaryInput;

	private bool rocketInput;
	public GameObject meteor;

	/// <summary>
	/// Sampled with distance divided by radius, so 0 is the blast centre and 1 its edge, and the
	/// result scales explosion damage.
	/// </summary>
	public AnimationCurve exploDamageDistribution;

	private bool waveInput;
	public GameObject wave;

	/// <summary>
	/// Shooting time budget in seconds, shared by both guns and the specials: a shot needs it above
	/// zero and subtracts its own duration, so a negative value is a debt that AllowFire repays
	/// frame by frame.
	/// </summary>
	private float timerAllowFire;
	/// <summary>
	/// Stays at -1 while idle; any value of zero or more means a grenade is pending and blocks both
	/// specials.
	/// </summary>
	private float timerRocketCountdown;
	private float timerWaveCountdown;

	private bool isGameRunning;
	private bool noOverheat;


	//temp
	private float incrementPrimaryWeaponTimer;
	private float incrementSecondaryWeaponTimer;


	private bool tryMode;


	//fury
	public bool furyActive;
	private float furyDuration;
	private float furyAllowfire;
	private float furyFireRate;
	/// <summary>
	/// Floor for the fury fire rate, in shots per second.
	/// </summary>
	public float furyMinimumFireRate = 4f;

	//punch
	private bool punchActive;
	private float punchTimer;
	private float punchStunDuration;

	public Transform weaponTransform;
	public AudioClip[] weaponShotClips;
	public AudioClip[] weaponHitClips;

	public GSPlaySound weaponPrimaryHitPlayer;
	public GSPlaySound weaponPrimaryShotPlayer;
	public GSPlaySound weaponSecondaryHitPlayer;
	public GSPlaySound weaponSecondaryShotPlayer;
	public GSRobotSoundManager soundManager;
	/// <summary>
	/// Static, so it holds the hit clip of the latest shot from any instance.
	/// </summary>
	private static AudioClip lastShot;
	public GSShotsEffectsSpawner effectsSpawner;


	/// <summary>
	/// Order matters: stats must be computed before Reset, because Reset seeds the calming timers
	/// from the delays that SetWeaponsStats sets. Both guns share the one equipped bullet type.
	/// </summary>
	public void Setup()
	{
		primaryWeapon = DWEquipmentManager.firstWeaponSlot;
		secondaryWeapon = DWEquipmentManager.secondWeaponSlot;
		SetWeaponsStats();
		primaryBullets = DWEquipmentManager.bulletSlot;
		secondaryBullets = DWEquipmentManager.bulletSlot;
		SetPrimaryWeaponSound(primaryWeapon);
		SetSecondaryWeaponSound(secondaryWeapon);
		Reset();
	}

	/// <summary>
	/// Leaves both guns cold and able to fire, with no queued input and no pending special, fury or
	/// punch. The weapons and stats stay as they are.
	/// </summary>
	public void Reset()
	{
		primaryHeat = 0;
		secondaryHeat = 0;
		primaryCalmingTimer = primaryCalmingDelay;
		secondaryCalmingTimer = secondaryCalmingDelay;
		primaryCanShoot = true;
		secondaryCanShoot = true;
		primaryInput = false;
		secondaryInput = false;

		// Seeds a positive budget so that the first frame can fire.
		timerAllowFire = Time.deltaTime;
		// -1 marks both specials idle; RocketFire and WaveFire refuse while a countdown is at zero
		// or above.
		timerRocketCountdown = -1;
		timerWaveCountdown = -1;

		noOverheat = false;
		furyActive = false;
		punchActive = false;
	}


	/// <summary>
	/// Reads tryMode and the current multipliers from character progress, power-ups, clothing and
	/// special powers, so it must be called again after any of these change. Example: base damage 6
	/// with a 1.5 damage multiplier and every other multiplier at 1 gives 6 * 1.5 = 9.
	/// </summary>
	public void SetWeaponsStats()
	{
		float mod = 1;

		WeaponParams primaryWeaponParams = GetWeaponParams(primaryWeapon, tryMode);

		primaryDamage = mod * primaryWeaponParams.damage * PlayerInfo.characterProgress.damageMultiplier *
			GameController.instance.powerupManager.damageMultiplier * GameController.instance.clothing.stats.damageMultiplier * GameController.instance.specialPowers.damageMultiplier;

		primaryFireRate = primaryWeaponParams.fireRate * PlayerInfo.characterProgress.fireRateMultiplier * GameController.instance.clothing.stats.firerateMultiplier * GameController.instance.specialPowers.fireRateMultiplier;
		primaryHeatingRate = primaryWeaponParams.heatingRate * PlayerInfo.characterProgress.heatingRateMultiplier;
		// A zero heating rate means shots never add heat, so the gun never overheats.
		if (noOverheat || GameController.instance.clothing.stats.nooverheating)
		{
			primaryHeatingRate = 0;
		}
		primaryCalmingRate = primaryWeaponParams.calmingRate * PlayerInfo.characterProgress.calmingRateMultiplier;
		primaryCalmingDelay = primaryWeaponParams.calmingDelay * PlayerInfo.characterProgress.calmingDelayMultiplier;
		primaryOverheatDelay = primaryWeaponParams.overheatDelay * PlayerInfo.characterProgress.overheatDelayMultiplier;

		// With no secondary weapon, the secondary stats keep whatever values they had before.
		if (secondaryWeapon == WeaponType.None)
			return;


		WeaponParams secondaryWeaponParams = GetWeaponParams(secondaryWeapon, tryMode);

		secondaryDamage = mod * secondaryWeaponParams.damage * PlayerInfo.characterProgress.damageMultiplier *
			GameController.instance.powerupManager.damageMultiplier * GameController.instance.clothing.stats.damageMultiplier * GameController.instance.specialPowers.damageMultiplier;

		secondaryFireRate = secondaryWeaponParams.fireRate * PlayerInfo.characterProgress.fireRateMultiplier * GameController.instance.clothing.stats.firerateMultiplier * GameController.instance.specialPowers.fireRateMultiplier;
		secondaryHeatingRate = secondaryWeaponParams.heatingRate * PlayerInfo.characterProgress.heatingRateMultiplier;
		if (noOverheat || GameController.instance.clothing.stats.nooverheating)
		{
			secondaryHeatingRate = 0;
		}
		secondaryCalmingRate = secondaryWeaponParams.calmingRate * PlayerInfo.characterProgress.calmingRateMultiplier;
		secondaryCalmingDelay = secondaryWeaponParams.calmingDelay * PlayerInfo.characterProgress.calmingDelayMultiplier;
		secondaryOverheatDelay = secondaryWeaponParams.overheatDelay * PlayerInfo.characterProgress.overheatDelayMultiplier;
	}

	/// <summary>
	/// Overrides only the damage values; fire rate, heat and the other stats are left as they were.
	/// </summary>
	public void SetTutorialFakeWeaponStats()
	{
		primaryDamage = 2.5f;
		secondaryDamage = 3.5f;
	}


	public WeaponType GetPrimaryType()
	{
		return primaryWeapon;
	}
	public WeaponType GetSecondaryType()
	{
		return secondaryWeapon;
	}


	/// <summary>
	/// Besides zeroing heating through SetWeaponsStats, it cools both guns and lifts an overheat lock
	/// at once, and the flag makes CalmingAndTiming skip all cooling from now on.
	/// </summary>
	public void ActivateNoOverheat()
	{
		noOverheat = true; 
		primaryHeat = secondaryHeat = 0;
		primaryCanShoot = secondaryCanShoot = true;
		SetWeaponsStats();
	}


	/// <summary>
	/// Fires one primary shot and returns true only if a shot happened, so CheckForFire can call it
	/// in a loop until the budget runs out. Checks in order: weapon present, budget positive, gun
	/// not overheated, ammo available or bought.
	/// </summary>
	private bool PrimaryFire()
	{
		if (primaryWeapon == WeaponType.None)
			return false;

		if (timerAllowFire <= 0)
			return false;

		if (!primaryCanShoot)
			return false;

		// When out of ammo, the voice line plays on every attempt, even if the auto-buy then
		// succeeds.
		if (!HasEnoughBullets(primaryBullets))
		{
			CSCharacterVoicecast.instance.Play(CSCharacterVoicecast.VoicecastType.NoAmmo);
			if (!AutoBuyBullets(primaryBullets))
				return false;
		}

		ShootABullet(primaryBullets);

		// Example: fire rate 4 gives 0.25 s per bullet. At 60 fps the budget falls to about -0.234
		// after a shot and needs about 15 frames to turn positive again, which gives about 4 shots
		// per second.
		float secondsPerBullet = 1.0f / primaryFireRate;

		// Example: a heating rate of 0.1 reaches OVERHEAT on the tenth shot in a row.
		primaryHeat += primaryHeatingRate;
		if (primaryHeat >= OVERHEAT)
		{
			primaryHeat = OVERHEAT;
			soundManager.PlayOverheatSound();
			CSCharacterVoicecast.instance.Play(CSCharacterVoicecast.VoicecastType.Cooldown);
			primaryCanShoot = false;
			// After an overheat, cooling waits for the overheat delay plus one bullet interval,
			// and shooting stays blocked until the heat falls all the way to zero.
			primaryCalmingTimer = primaryOverheatDelay + secondsPerBullet;
		}
		else
		{
			// Every shot that does not overheat restarts the calming delay, so heat only falls
			// after a pause in firing.
			primaryCalmingTimer = primaryCalmingDelay + secondsPerBullet;
		}
		// Subtracting rather than resetting carries any extra time over, which keeps the average
		// rate steady across uneven frames.
		timerAllowFire -= secondsPerBullet;


		TargetAndDamage(primaryWeapon, primaryDamage, primaryBullets, true);


		PlayerControl.instance.PrimaryShot(primaryWeapon);
		return true;
	}

	/// <summary>
	/// Same steps as PrimaryFire, using the secondary stats and the same shared budget. Unlike the
	/// primary path, no voice line plays when ammo runs out.
	/// </summary>
	private bool SecondaryFire()
	{
		if (secondaryWeapon == WeaponType.None)
			return false;

		if (timerAllowFire <= 0)
			return false;

		if (!secondaryCanShoot)
			return false;

		// Buying is tried only when the ammo check fails; if the purchase also fails, no shot is
		// fired.
		if (!HasEnoughBullets(secondaryBullets) && !AutoBuyBullets(secondaryBullets))
			return false;

		ShootABullet(secondaryBullets);

		float secondsPerBullet = 1.0f / secondaryFireRate;

		secondaryHeat += secondaryHeatingRate;
		if (secondaryHeat >= OVERHEAT)
		{
			secondaryHeat = OVERHEAT;
			soundManager.PlayOverheatSound();
			CSCharacterVoicecast.instance.Play(CSCharacterVoicecast.VoicecastType.Cooldown);
			secondaryCanShoot = false;
			secondaryCalmingTimer = secondaryOverheatDelay + secondsPerBullet;
		}
		else
		{
			secondaryCalmingTimer = secondaryCalmingDelay + secondsPerBullet;
		}
		timerAllowFire -= secondsPerBullet;

		TargetAndDamage(secondaryWeapon, secondaryDamage, secondaryBullets, false);

		PlayerControl.instance.SecondaryShot(secondaryWeapon);
		return true;
	}

	/// <summary>
	/// Starts a grenade. It needs no special to be pending and a positive budget; its effect lands
	/// ROCKET_TIMER seconds later in RocketShot. Returns false without consuming anything when
	/// refused, so CheckForFire keeps the input and tries again.
	/// </summary>
	private bool RocketFire()
	{
		if (timerRocketCountdown >= 0)
			return false;
		if (timerWaveCountdown >= 0)
			return false;
		if (timerAllowFire <= 0)
			return false;

		/////// NORMAL EVENT PART ///////
		PlayerControl.instance.Triger("GRANAT");
		DWSupportManager.UseSupport(SupportType.Grenade);
		// Any positive value here makes CheckForFire start counting down.
		timerRocketCountdown = ROCKET_TIMER;
		// Pushes the shared budget into debt, which stops gun fire for about ROCKET_DURATION
		// seconds.
		timerAllowFire -= ROCKET_DURATION;
		GameController.instance.health.Invulnerability(1.51f); // warning, shield is dupplicated here for player
		return true;
	}

	/// <summary>
	/// Kills every living zombie through DamageFatal with 500, then shows the meteor object.
	/// </summary>
	private void RocketShot()
	{
		// Iterates over a copy, so changes to the spawner's list during the loop cannot break the
		// enumeration.
		List<DWEnemy> ZombiesOnAttackList = new List<DWEnemy>(ZombieSpawner.ZombiList);
		foreach (DWEnemy zombie in ZombiesOnAttackList)
		{
			if (!zombie.isDead)
				zombie.DamageFatal(GetDeathAnimationId(SupportType.Grenade), 500);
		}

		meteor.gameObject.SetActive(true);
	}

	/// <summary>
	/// Molotov version of RocketFire, with the same guards, using WAVE_TIMER for the countdown and
	/// WAVE_DURATION for the budget.
	/// </summary>
	private bool WaveFire()
	{
		if (timerRocketCountdown >= 0)
			return false;
		if (timerWaveCountdown >= 0)
			return false;
		if (timerAllowFire <= 0)
			return false;

		/////// NORMAL EVENT PART ///////
		PlayerControl.instance.Triger("MOLOTOV");
		DWSupportManager.UseSupport(SupportType.Molotov);
		timerWaveCountdown = WAVE_TIMER;
		timerAllowFire -= WAVE_DURATION;
		GameController.instance.health.Invulnerability(1.8f); // warning, shield is dupplicated here for player
		return true;
	}

	/// <summary>
	/// Hits every living zombie twice: a percentage hit of 0.25 and then a flat 250. Then it shows
	/// the wave object.
	/// </summary>
	private void WaveShot()
	{
		List<DWEnemy> ZombiesOnAttackList = new List<DWEnemy>(ZombieSpawner.ZombiList);
		foreach (DWEnemy zombie in ZombiesOnAttackList)
		{
			if (!zombie.isDead)
			{
				zombie.DamagePercent(0.25f, GetDeathAnimationId(SupportType.Molotov));
				zombie.Damage(250, GetDeathAnimationId(SupportType.Molotov));
			}
		}

		wave.gameObject.SetActive(true);
	}



	/// <summary>
	/// Repays a debt by one frame's time. A positive budget is instead reset to one frame, so
	/// unused time never piles up into a burst.
	/// </summary>
	private void AllowFire()
	{
		if (timerAllowFire <= 0)
		{
			timerAllowFire += Time.deltaTime;
		}
		else
		{
			timerAllowFire = Time.deltaTime;
		}
	}

	/// <summary>
	/// Order each frame: advance pending special countdowns, start a newly requested special, then
	/// fire guns until the budget is spent, then drop the gun input. Gun input is single-frame and
	/// must be requested again each frame; special input stays set until it succeeds, or is dropped
	/// when its support is not owned.
	/// </summary>
	private void CheckForFire()
	{
		if (timerRocketCountdown > 0)
		{
			// Presses made during a pending countdown are discarded, not queued.
			rocketInput = false;
			timerRocketCountdown -= Time.deltaTime;
			if (timerRocketCountdown <= 0)
			{
				RocketShot();
				timerRocketCountdown = -1;
			}
		}

		if (timerWaveCountdown > 0)
		{
			waveInput = false;
			timerWaveCountdown -= Time.deltaTime;
			if (timerWaveCountdown <= 0)
			{
				WaveShot();
				timerWaveCountdown = -1;
			}
		}

		// A throw with none of its support owned is refused and its input dropped.
		if (rocketInput && !HasEnoughSupport(SupportType.Grenade))
			rocketInput = false;
		if (waveInput && !HasEnoughSupport(SupportType.Molotov))
			waveInput = false;

		// The grenade is tried before the molotov, so a molotov requested in the same frame is
		// dropped when the grenade starts.
		if (rocketInput)
		{
			if (RocketFire())
			{
				rocketInput = false;
				waveInput = false;	// grenade has priority
			}
		}
		
		// Runs only if the grenade did not clear waveInput. WaveFire also refuses while a grenade
		// countdown is pending.
		if (waveInput)
		{
			if (WaveFire())
			{
				rocketInput = false;
				waveInput = false;
			}
		}

		// Counts shots this frame; with a large budget or a high fire rate, more than one shot can
		// fire in a single frame.
		int primaryFired = 0;
		int secondaryFired = 0;
		if (primaryInput)
			while (PrimaryFire())
				primaryFired++;
		// The primary loop spends the budget first, so if both inputs are set the secondary fires
		// only if the primary stopped for another reason, such as heat or ammo.
		if (secondaryInput)
			while (SecondaryFire())
				secondaryFired++;

		// Input is cleared after use, so holding fire needs a Trigger call every frame.
		primaryInput = false;
		secondaryInput = false;
	}


	/// <summary>
	/// Cooling for both guns: once a calming timer reaches zero or below, heat drops at calmingRate
	/// per second. Reaching zero heat clears the overheat lock. Example: with a calming rate of 1,
	/// full heat of 1.0 clears one second after the timer expires. The test cyclers' timers count
	/// down here too.
	/// </summary>
	private void CalmingAndTiming()
	{
		incrementPrimaryWeaponTimer -= Time.deltaTime;
		incrementSecondaryWeaponTimer -= Time.deltaTime;
		// With noOverheat set, heat stays at the zero that ActivateNoOverheat left.
		if (noOverheat )
			return;

		if (primaryCalmingTimer <= 0)
		{
			primaryHeat -= primaryCalmingRate * Time.deltaTime;
		}
		if (primaryHeat <= 0)
		{
			primaryHeat = 0;
			primaryCanShoot = true;
		}
		// The timer keeps going below zero and is only reset when a shot is fired.
		primaryCalmingTimer -= Time.deltaTime;

		if (secondaryCalmingTimer <= 0)
		{
			secondaryHeat -= secondaryCalmingRate * Time.deltaTime;
		}
		if (secondaryHeat <= 0)
		{
			secondaryHeat = 0;
			secondaryCanShoot = true;
		}
		secondaryCalmingTimer -= Time.deltaTime;
	}



	/// <summary>
	/// Try mode and the infinite-ammo support bypass the counters; the latter works only for basic
	/// bullets.
	/// </summary>
	private bool HasEnoughBullets(BulletType bulletType)
	{
		if (tryMode)
		{
			return true; // try mode grants infinite ammo
		}
		if ((bulletType == BulletType.Basic || bulletType == BulletType.BasicPack) && DWSupportManager.InfiniteAmmo())
		{
			return true;
		}
		return PlayerInfo.GetAmmoAmount(bulletType) > 0;
	}
    /// <summary>
    /// Public check for the primary gun's bullet type only.
    /// </summary>
    public bool HasEnoughBullets()
    {
        return HasEnoughBullets(primaryBullets);
    }

    private bool HasEnoughSupport(SupportType supportType)
	{
		return PlayerInfo.GetSupportAmount(supportType) > 0;
	}
	/// <summary>
	/// Manual purchase for the primary bullet type, with the same rules and costs as the automatic
	/// purchase.
	/// </summary>
	public void BuyBulletsWithClick()
	{
		AutoBuyBullets(primaryBullets);
	}

	/// <summary>
	/// Returns true only when a pack was paid for. If the player's level is below the bullet's
	/// required level, both slots using that type switch to Basic, Basic is equipped, and false is
	/// returned, so the current shot is skipped and the next one uses Basic.
	/// </summary>
	private bool AutoBuyBullets(BulletType bulletType)
	{
		if (DWShopInfo.bulletRequiredLevel[bulletType] > PlayerInfo.Level)
		{
			if (primaryBullets == bulletType)
				primaryBullets = BulletType.Basic;
			if (secondaryBullets == bulletType)
				secondaryBullets = BulletType.Basic; 
			DWEquipmentManager.EquipAmmo(BulletType.Basic);
			return false;
		}
		// Only coins earned in this run can be spent here.
		if (GameController.instance.coinsThisRun < DWShopInfo.bulletPriceNormal[bulletType])
			return false; // player doesn't have enough coins
		int price = DWShopInfo.bulletPriceNormal[bulletType];
		GameController.instance.coinsThisRun -= price; 
		// The price is also recorded in the run statistics and, if a chapter is selected, passed
		// to its missions.
		Stats.AddRunResults(new RunData(0, price, 0, 0, false, false, 0, 0, 0, 0, 0));
		if (DWChapters.selectedChapter != null)
			DWChapters.selectedChapter.UpdateMissions(price);

		// Basic, Explo and Piercing add the pack size to their own counters; Unlimited adds
		// nothing.
		int amount = DWShopInfo.bulletAmountInPack[bulletType];
		switch (bulletType)
		{
			case BulletType.Basic: PlayerInfo.bulletsNormal += amount; break;
			case BulletType.Explo: PlayerInfo.bulletsExplo  += amount; break;
			case BulletType.Piercing: PlayerInfo.bulletsPiercing  += amount; break;
			case BulletType.Unlimited: break;
        }
		// Saves the player and refreshes the bullet and coin displays after every purchase.
		PlayerInfo.Save();
		DWUIUpdater.UpdateBullets();
		GameController.instance.UpdateCoins();
		return true;
	}

	/// <summary>
	/// Takes one bullet from the counter for the type; pack types share the counter of their base
	/// type. Try mode and infinite basic ammo spend nothing, and any other bullet type throws.
	/// </summary>
	private void ShootABullet(BulletType bulletType)
	{
		if (tryMode)
		{
			return; // try mode grants infinite ammo
		}

		switch (bulletType)
		{
			case BulletType.Basic:
			case BulletType.BasicPack:
				{
					if (DWSupportManager.InfiniteAmmo())
					{
						return;
					}
					PlayerInfo.bulletsNormal--;
					break;
				}
			case BulletType.Piercing:
			case BulletType.PiercingPack:
				{
					PlayerInfo.bulletsPiercing--;
					break;
				}
			case BulletType.Explo:
			case BulletType.ExploPack:
				{
					PlayerInfo.bulletsExplo--;
					break;
				}
			default: throw new System.ArgumentException("Unsupported bullet type: " + bulletType);
		}
	}
    



    /// <summary>
    /// Number of target picks per shot, from 1 to 7. Any weapon type not listed throws, so callers
    /// must rule out None first.
    /// </summary>
    public static int GetTargetNumber(WeaponType type)
	{
		switch (type)
		{
			// 1 target
			case WeaponType.RadiatorBlaster:
			case WeaponType.Laser:
			case WeaponType.DualLaser:	
			case WeaponType.MultiRayLaser:
			case WeaponType.ShieldBlaster:
			case WeaponType.Blaster:
			case WeaponType.Mosquito:
			case WeaponType.Anvil:
			case WeaponType.Prawn:
			case WeaponType.BladeRing:
			case WeaponType.PipeRhino:
			case WeaponType.TriLaser:
            // primary strikes
            case WeaponType.PipeNet:
            case WeaponType.HeavySnail:
				return 1;
			// 2 target
			case WeaponType.Bull:
            // secondary strikes
            case WeaponType.Hornet:
				return 2;
			// 3 targets
			case WeaponType.HoriPlateGlory:
            // secondary strikes
            case WeaponType.Bison:
                return 3;
			// 4 targets
			case WeaponType.Root:
                return 4;
			// 5 targets
			case WeaponType.ShieldEdge:
				return 5;
			// 7 targets
			case WeaponType.PowerEdge:
				return 7;
            default: throw new System.ArgumentException("Unsupported weapon type: " + type);
		}
	}


	/// <summary>
	/// Example: primary damage 20 with Piercing bullets deals 20 * 1.5 = 30.
	/// </summary>
	private float GetBulletDamageMultiplier(BulletType bulletType)
	{
		switch (bulletType)
		{
			case BulletType.Basic:
			case BulletType.BasicPack: return 1;		// same damage as basic weapons
			case BulletType.Piercing:
			case BulletType.PiercingPack: return 1.5f;	// +50% damage
			case BulletType.Explo:
			case BulletType.ExploPack: return 1.2f;	// +20% damage
			default:throw new System.ArgumentException("Unusupported bullet type: " + bulletType);
		}
	}

	/// <summary>
	/// Radius in metres that this bullet type adds; it is summed with the weapon's own radius in
	/// TargetAndDamage.
	/// </summary>
	private float GetBulletExplosionRadius(BulletType bulletType)
	{
		switch (bulletType)
		{
			case BulletType.Basic:
			case BulletType.Piercing:
			case BulletType.BasicPack:
			case BulletType.PiercingPack: return 0;		// no explosion
			case BulletType.Explo:
			case BulletType.ExploPack: return 5;		// 5m radius explosion
			default:throw new System.ArgumentException("Unusupported bullet type: " + bulletType);
		}
	}

	/// <summary>
	/// Radius the weapon adds on its own; every weapon not listed adds 0.
	/// </summary>
	public static float GetWeaponExplosionRadius(WeaponType weaponType)
	{
		switch (weaponType)
		{
			case WeaponType.PipeNet:
			case WeaponType.HeavySnail:
			case WeaponType.Hornet:
			case WeaponType.Bison: return 5;
			default: return 0;
        }
	}

	/// <summary>
	/// Damages up to GetTargetNumber targets, then triggers the shot effects and sound and turns
	/// the chest. hand is true for the primary gun. Damage is multiplied by the bullet factor only;
	/// the weapon's own multipliers are already part of the damage passed in.
	/// </summary>
	private void TargetAndDamage(WeaponType weaponType, float damage, BulletType bullet, bool hand)
	{
		// Clears the spawner's targeted-zombie record before this shot's picks.
		ZombieSpawner.instance.ClearTargetedZombieList();

		int weaponTargetCount = GetTargetNumber(weaponType);
		damage = damage * GetBulletDamageMultiplier(bullet);
		// Example: Explo bullets on a Hornet give 5 + 5 = 10 m, and Basic bullets on a Laser give
		// 0, which means single-target hits.
		float explosionRadius = GetBulletExplosionRadius(bullet) + GetWeaponExplosionRadius(weaponType);
		int deathAnim		  = GetDeathAnimationId(weaponType);

		List<Transform> targetedBodyAnchors = new List<Transform>();
		for (int i = 0; i < weaponTargetCount; i++)
		{
			DWEnemy target = ZombieSpawner.instance.GetTargetedZombie(weaponTransform.forward);
			// A pick that is missing or out of range still uses up one of the weapon's target
			// slots.
			if (target != null && Vector3.Distance(transform.position, target.transform.position) < MAX_DISTANCE)
			{
				// In the blast branch the picked zombie is not hit directly; it takes damage only
				// as one of the colliders that the overlap finds. A zombie inside several blasts
				// in one shot is hit once per blast.
				if(explosionRadius > 0)
				{
					Collider[] cols = Physics.OverlapSphere(target.transform.position, explosionRadius, ZOMBIE_LAYER);
					for (int j = 0; j < cols.Length; j++)
					{
						DWEnemy otherTarget = cols[j].GetComponent<DWEnemy>();
						if (otherTarget != null)
						{
							// Example: 100 damage, a 10 m radius and a zombie 5 m from the centre
							// gives 100 * curve(0.5).
							otherTarget.Damage(damage * exploDamageDistribution.Evaluate(Vector3.Distance(cols[j].transform.position, target.transform.position)/explosionRadius), deathAnim);
						}
					}
				}
				else
				{
					target.Damage(damage, deathAnim);
				}
				// Anchors are collected only for hits, and they steer the effects and the chest
				// turn.
				targetedBodyAnchors.Add(target.GetBodyAnchor());
			}
		}

		effectsSpawner.TriggerEffect(weaponType, hand, targetedBodyAnchors);

		if (hand)
			PlayPrimaryShotSound();
		else
			PlaySecondaryShotSound();
		
		// Sums the world positions of the hit anchors, drops the height and normalizes the result.
		// With no hits, the chest follows the weapon's forward direction.
		Vector3 chestDirection = Vector3.zero;
		foreach (Transform anchor in targetedBodyAnchors)
		{
			if (anchor != null)
				chestDirection += anchor.position;
		}
		if (chestDirection != Vector3.zero)
		{
			chestDirection.y = 0;
			chestDirection.Normalize();
			PlayerControl.instance.ChestRotate(chestDirection);
		}
		else
		{
			PlayerControl.instance.ChestRotate(weaponTransform.forward);
		}
	}

	/// <summary>
	/// Maps each weapon to the death animation id passed to the damage calls. Any type not listed,
	/// including None, throws.
	/// </summary>
	static private int GetDeathAnimationId(WeaponType wType)
	{
		switch (wType)
		{
			case WeaponType.RadiatorBlaster : return 0;		 
			case WeaponType.Laser : return 0;				 
			case WeaponType.DualLaser : return 0;			 
			case WeaponType.MultiRayLaser : return 3;		 
			case WeaponType.ShieldBlaster : return 3;		 
			case WeaponType.Blaster : return 3;				 
			case WeaponType.Mosquito : return 3;			 
			case WeaponType.Anvil : return 3;				 
			case WeaponType.Prawn : return 3;				 
			case WeaponType.BladeRing : return 0;			 
			case WeaponType.PipeRhino : return 0;			 
			case WeaponType.TriLaser : return 0;			 
			case WeaponType.Bull : return 2;				 
			case WeaponType.HoriPlateGlory : return 2;		 
			case WeaponType.Root : return 2;				 
			case WeaponType.ShieldEdge : return 1;			 
			case WeaponType.PowerEdge : return 1;			 
			case WeaponType.PipeNet : return 1;				 
			case WeaponType.HeavySnail : return 1;			 
			case WeaponType.Hornet : return 1;				 
			case WeaponType.Bison : return 1;				 
            default: throw new System.ArgumentException("There is no animation chosen for given weapon type " + wType);
		}
	}

	/// <summary>
	/// Both specials use animation id 3; any other support type throws.
	/// </summary>
	static private int GetDeathAnimationId(SupportType sType)
	{
		switch (sType)
		{
			case SupportType.Grenade:
			case SupportType.Molotov: return 3;			 
			
			default: throw new System.ArgumentException("There is no animation chosen for given support type " + sType);
		}
	}

	/// <summary>
	/// Until this is set to true, Update does nothing, so there is no firing, cooling or fury.
	/// </summary>
	public void SetRunning(bool running)
	{
		isGameRunning = running;
	}

	/// <summary>
	/// The trigger methods only set flags; CheckForFire consumes them on the next normal frame.
	/// </summary>
	public void TriggerPrimaryFire()
	{
		primaryInput = true;
	}
	public void TriggerSecondaryFire()
	{
		secondaryInput = true;
	}
	public void TriggerRocket()
	{
		rocketInput = true;
	}
	public void TriggerWave()
	{
		waveInput = true;
	}

	/// <summary>
	/// Puts the shared budget into debt, which delays all gun fire and specials by about timeAmount
	/// seconds.
	/// </summary>
	public void BlockShooting(float timeAmount)
	{
		timerAllowFire -= timeAmount;
	}
	/// <summary>
	/// Gives back budget. Any part that lifts the budget above zero is lost at the next AllowFire,
	/// which caps a positive budget at one frame.
	/// </summary>
	public void UnblockShooting(float timeAmount)
	{
		timerAllowFire += timeAmount;
	}
	/// <summary>
	/// Drops this frame's gun input and adds a 0.05 s debt, so a shot cannot follow right away.
	/// </summary>
	public void UnTriggerFire()
	{
		primaryInput = false;
		secondaryInput = false;
		BlockShooting(0.05f);
	}

	// fury
	public void ActivateFury(float duration, float delay) // delay is how much seconds we dont fire after the activation
	{
		// While fury is active, Update runs only FuryFire, so normal fire, cooling and punches
		// wait until it ends.
		furyActive = true;
		furyDuration = duration;
		furyAllowfire = (-delay); //update will add the time and enable the shoot
		// Uses the slower gun's rate, raised to at least furyMinimumFireRate. Example: rates 10
		// and 6 give 6, and rates 2 and 3 give 2, which is raised to 4.
		if (secondaryWeapon != WeaponType.None)
			furyFireRate = Mathf.Min(primaryFireRate, secondaryFireRate);
		else
			furyFireRate = primaryFireRate;
		furyFireRate = Mathf.Max(furyMinimumFireRate, furyFireRate);
	}
	/// <summary>
	/// Replaces the remaining time; it does not add to it.
	/// </summary>
	public void SetFuryDuration(float duration)
	{
		furyDuration = duration;
	}
	/// <summary>
	/// Fires both guns once for each interval the fury budget allows, with Basic damage factors. It
	/// spends no ammo and adds no heat. Example: at 4 shots per second and a delay of 1, the first
	/// shot comes after 1 s and then one every 0.25 s.
	/// </summary>
	private void FuryFire()
	{
		furyAllowfire += Time.deltaTime;
		furyDuration -= Time.deltaTime;
		float secondsPerBullet = 1/furyFireRate;
		// Can fire several times in one long frame, because the loop runs until the fury budget is
		// negative again.
		while (furyAllowfire >= 0)
		{
			furyAllowfire -= secondsPerBullet;
			TargetAndDamage(primaryWeapon, primaryDamage, BulletType.Basic, true);
			PlayerControl.instance.Triger("FURY_SHOT");
			if (secondaryWeapon != WeaponType.None)
				TargetAndDamage(secondaryWeapon, secondaryDamage, BulletType.Basic, false);
		}
	
		// The end is checked after this frame's shots, so the last frame still fires.
		if (furyDuration <= 0)
		{
			furyActive = false;
		}
	}

	// punch
	public void ActivatePunch(float delay, float stunDuration) // have to call this two times for a double punch
	{
		// Calling again before it fires restarts the delay and replaces the stun duration.
		punchTimer = delay;
		punchActive = true;
		punchStunDuration = stunDuration;
	}
	/// <summary>
	/// After the delay, stuns every zombie in the spawner's ZombieBodyAnchor collection once, then
	/// turns the punch off. It runs only on frames without fury.
	/// </summary>
	public void Punchfire()
	{
		punchTimer -= Time.deltaTime;
		if (punchTimer <= 0)
		{
			// Copies to an array first, so the loop does not enumerate the live collection.
			DWEnemy[] zoms = ZombieSpawner.instance.ZombieBodyAnchor.ToArray();
			foreach (DWEnemy z in zoms)
			{
				z.Stun(punchStunDuration);
			}
			punchActive = false;
		}
	}

	/// <summary>
	/// Writes the static range, which changes it for every instance.
	/// </summary>
	public void SetWeaponRange(float value)
	{
		MAX_DISTANCE = value;
	}

	/// <summary>
	/// Takes effect on ammo checks right away, but on stats only at the next SetWeaponsStats, which
	/// then uses upgrade level 1.
	/// </summary>
	public void SetTryMode(bool isTryMode)
	{
		tryMode = isTryMode;
	}


	/// <summary>
	/// Chooses hit and shot clips for the primary players by weapon group, using indexes 0 to 7, so
	/// both clip arrays need at least eight entries. None and any type not listed clear both clips.
	/// </summary>
	private void SetPrimaryWeaponSound(WeaponType wType)
	{
		switch (wType)
		{
			case WeaponType.RadiatorBlaster :						
			case WeaponType.Laser :									
			case WeaponType.DualLaser :
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[0];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[0];
				break;	
			case WeaponType.MultiRayLaser :							
			case WeaponType.ShieldBlaster :							
			case WeaponType.Blaster :
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[1];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[1];  
				break;	
			case WeaponType.Mosquito :								
			case WeaponType.Anvil :									
			case WeaponType.Prawn :	
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[2];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[2];  
				break;	
			case WeaponType.BladeRing :								
			case WeaponType.PipeRhino :								
			case WeaponType.TriLaser :	
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[3];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[3]; 
				break;	
			case WeaponType.Bull :									
			case WeaponType.HoriPlateGlory :						
			case WeaponType.Root :	
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[4];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[4]; 
				break;	
			case WeaponType.ShieldEdge :							
			case WeaponType.PowerEdge :	
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[5];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[5]; 
				break;	
			case WeaponType.PipeNet :								
			case WeaponType.HeavySnail :	
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[6];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[6];  
				break;	
			case WeaponType.Hornet :								
			case WeaponType.Bison :
				weaponPrimaryHitPlayer.soundOnClick = weaponHitClips[7];
				weaponPrimaryShotPlayer.soundOnClick = weaponShotClips[7]; 
				break;	
			case WeaponType.None:
				{
					weaponPrimaryHitPlayer.soundOnClick = null;
					weaponPrimaryShotPlayer.soundOnClick = null;
					break;
				}
			default:
				{
					weaponPrimaryHitPlayer.soundOnClick = null;
					weaponPrimaryShotPlayer.soundOnClick = null;
					break; 
				}
		}
	}
	/// <summary>
	/// Same grouping as SetPrimaryWeaponSound, applied to the secondary players.
	/// </summary>
	private void SetSecondaryWeaponSound(WeaponType wType)
	{
		switch (wType)
		{
			case WeaponType.RadiatorBlaster :						
			case WeaponType.Laser :									
			case WeaponType.DualLaser :
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[0];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[0];
				break;	
			case WeaponType.MultiRayLaser :							
			case WeaponType.ShieldBlaster :							
			case WeaponType.Blaster :
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[1];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[1];  
				break;	
			case WeaponType.Mosquito :								
			case WeaponType.Anvil :									
			case WeaponType.Prawn :	
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[2];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[2];  
				break;	
			case WeaponType.BladeRing :								
			case WeaponType.PipeRhino :								
			case WeaponType.TriLaser :	
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[3];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[3]; 
				break;	
			case WeaponType.Bull :									
			case WeaponType.HoriPlateGlory :						
			case WeaponType.Root :	
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[4];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[4]; 
				break;	
			case WeaponType.ShieldEdge :							
			case WeaponType.PowerEdge :
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[5];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[5]; 
				break;	
			case WeaponType.PipeNet :								
			case WeaponType.HeavySnail :
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[6];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[6];  
				break;	
			case WeaponType.Hornet :								
			case WeaponType.Bison :
				weaponSecondaryHitPlayer.soundOnClick = weaponHitClips[7];
				weaponSecondaryShotPlayer.soundOnClick = weaponShotClips[7]; 
				break;	
			case WeaponType.None:
				{
					weaponSecondaryHitPlayer.soundOnClick = null;
					weaponSecondaryShotPlayer.soundOnClick = null;
					break;
				}
			default:
				{
					weaponSecondaryHitPlayer.soundOnClick = null;
					weaponSecondaryShotPlayer.soundOnClick = null;
					break; 
				}
		}
	}

	/// <summary>
	/// Stores the hit clip, not the shot clip, for GetWeaponHitSound to return.
	/// </summary>
	private void PlayPrimaryShotSound()
	{
		weaponPrimaryShotPlayer.Play();
		lastShot = weaponPrimaryHitPlayer.soundOnClick;
	}
	private void PlaySecondaryShotSound()
	{
		weaponSecondaryShotPlayer.Play();
		lastShot = weaponSecondaryHitPlayer.soundOnClick;
	}
	/// <summary>
	/// Returns null until some instance has fired a normal shot; fury shots also set it.
	/// </summary>
	public static  AudioClip GetWeaponHitSound()
	{
		return lastShot;
	}

	/// <summary>
	/// Fills the weapon types early, before Setup; Setup reads them again and computes the stats.
	/// </summary>
	void Awake()
	{
		primaryWeapon = DWEquipmentManager.firstWeaponSlot;
		secondaryWeapon = DWEquipmentManager.secondWeaponSlot;
	}

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Fury comes first, then a pending punch, and only then normal firing; only one of these
		// runs in a frame.
		if (!isGameRunning)
			return;

		if (furyActive)
		{
			FuryFire();
		}
		else if (punchActive)
		{
			Punchfire();
		}
		else
		{
			AllowFire();
			CheckForFire();
			CalmingAndTiming();
		}
	}

	/// <summary>
	/// Raises the event only when someone is subscribed.
	/// </summary>
	public void WeaponChangeEvent(int slot, WeaponType type)
	{
		if (onWeaponChange != null)
		{
			onWeaponChange(slot, type);
		}
	}

	/// <summary>
	/// Steps the primary weapon to the next enum value, wrapping from values above 19 back to 0,
	/// then recomputes stats and raises the change event. A positive increment timer makes the call
	/// do nothing.
	/// </summary>
	public void TestIncrementPrimaryWeapon()
	{
		if (incrementPrimaryWeaponTimer > 0) { return; }
		int i = (int)primaryWeapon;
		// Example: value 20 becomes -1 here and then 0 below, so the cycle covers 0 to 20.
		if (i > 19)
		{
			i = -1;
		}
		primaryWeapon = (WeaponType)(i + 1);
		SetWeaponsStats();
		WeaponChangeEvent(0, primaryWeapon);
		incrementPrimaryWeaponTimer += WAVE_TIMER;
	}

	public void TestIncrementSecondaryWeapon()
	{
		if (incrementSecondaryWeaponTimer > 0) { return; }
		int i = (int)secondaryWeapon;
		if (i > 19)
		{
			i = -1;
		}
		secondaryWeapon = (WeaponType)(i + 1);
		SetWeaponsStats();
		WeaponChangeEvent(1, secondaryWeapon);
		incrementSecondaryWeaponTimer += WAVE_TIMER;
	}


	/// <summary>
	/// Upgrade levels are 1-based here, so level 1 reads the first table entry; try mode always
	/// uses level 1.
	/// </summary>
	public static WeaponParams GetWeaponParams(WeaponType weapon, bool tryModeActive = false)
	{
		// A level of 0 would index -1 and throw.
		int upgradeLevel = PlayerInfo.GetWeaponLevel(weapon);

		if (tryModeActive)
		{
			upgradeLevel = 1;
		}

		int index = (int)weapon;
		// The table is read by enum value, so its order must match the WeaponType numbering.
		return WEAPONS_STATS[index].weaponParams[upgradeLevel-1];
	}

    /// <summary>
    /// 0-based overload that returns null past the highest level, so callers can probe the next
    /// upgrade.
    /// </summary>
    public static WeaponParams GetWeaponParams(WeaponType weapon, int weaponUpgradeLevel)
    {
        int index = (int)weapon;
		if (WEAPONS_STATS[index].weaponParams.Length <= weaponUpgradeLevel) {
			return null;
		}
        return WEAPONS_STATS[index].weaponParams[weaponUpgradeLevel];
    }

	/// <summary>
	/// Takes the maximum of each field on its own across all weapons and levels, so the result can
	/// combine values from different weapons. Fields start at 0.
	/// </summary>
	public static WeaponParams GetMaxParams()
	{
		WeaponParams Max = new WeaponParams(0, 0, 0, 0, 0, 0);
		for (int i = 0; i < WEAPONS_STATS.Length; ++i)
		{
			for (int j = 0; j < WEAPONS_STATS[i].weaponParams.Length; ++j)
			{
				Max.damage = Mathf.Max(Max.damage, WEAPONS_STATS[i].weaponParams[j].damage);
				Max.fireRate = Mathf.Max(Max.fireRate, WEAPONS_STATS[i].weaponParams[j].fireRate);
				Max.heatingRate = Mathf.Max(Max.heatingRate, WEAPONS_STATS[i].weaponParams[j].heatingRate);
				Max.calmingRate = Mathf.Max(Max.calmingRate, WEAPONS_STATS[i].weaponParams[j].calmingRate);
				Max.calmingDelay = Mathf.Max(Max.calmingDelay, WEAPONS_STATS[i].weaponParams[j].calmingDelay);
				Max.overheatDelay = Mathf.Max(Max.overheatDelay, WEAPONS_STATS[i].weaponParams[j].overheatDelay);
			}
		}
		return Max;
	}


	/// <summary>
	/// One entry per weapon with three upgrade levels each, indexed by (int)WeaponType, so
	/// inserting or reordering entries shifts which stats each weapon gets. Entries from Bull
	/// onwards follow the secondary marker.
	/// </summary>
	public static readonly WeaponUpgradeStats[] WEAPONS_STATS = new WeaponUpgradeStats[]
	{
		new WeaponUpgradeStats(WeaponType.RadiatorBlaster, 
			new WeaponParams[]{new WeaponParams(6, 4, 0.1f, 1, 0.2f, 2), new WeaponParams(12, 4, 0.0833333358f, 1, 0.2f, 2), 
				new WeaponParams(21, 4, 0.0714285746f, 1, 0.2f, 2)}),
				
		new WeaponUpgradeStats(WeaponType.Laser, 
			new WeaponParams[]{new WeaponParams(11f,5.0f,0.0833333358f,1,0.2f,2.0f), new WeaponParams(17,5,0.0666666701f,1,0.2f,2), 
				new WeaponParams(29,5,0.0555555559f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.DualLaser, 
			new WeaponParams[]{new WeaponParams(15,6,0.0625f,1,0.2f,2), new WeaponParams(25,6,0.0555555559f,1,0.2f,2), 
				new WeaponParams(35,6,0.0500000007f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.MultiRayLaser, 
			new WeaponParams[]{new WeaponParams(11,8,0.0399999991f,1,0.2f,2), new WeaponParams(18,8,0.037037038f,1,0.2f,2), 
				new WeaponParams(31,8,0.034482758f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.ShieldBlaster, 
			new WeaponParams[]{new WeaponParams(14,10,0.037037038f,1,0.2f,2), new WeaponParams(21,10,0.032258064f,1,0.2f,2), 
				new WeaponParams(38,10,0.0285714287f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.Blaster, 
			new WeaponParams[]{new WeaponParams(15,12,0.03125f,1,0.2f,2), new WeaponParams(24,12,0.0277777798f,1,0.2f,2), 
				new WeaponParams(41,12,0.025f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.Mosquito, 
			new WeaponParams[]{new WeaponParams(16,15,0.0285714287f,1,0.2f,2), new WeaponParams(27,15,0.0222222228f,1,0.2f,2), 
				new WeaponParams(48,15,0.0181818176f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.Anvil, 
			new WeaponParams[]{new WeaponParams(17,18,0.025f,1,0.2f,2), new WeaponParams(26,18,0.0222222228f,1,0.2f,2), 
				new WeaponParams(43,18,0.0181818176f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.Prawn, 
			new WeaponParams[]{new WeaponParams(19,20,0.0199999996f,1,0.2f,2), new WeaponParams(30,20,0.0133333337f,1,0.2f,2), 
				new WeaponParams(50,20,0.00999999978f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.BladeRing, 
			new WeaponParams[]{new WeaponParams(22,22,0.025f,1,0.2f,2), new WeaponParams(36,22,0.0199999996f,1,0.2f,2), 
				new WeaponParams(51,22,0.0166666675f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.PipeRhino, 
			new WeaponParams[]{new WeaponParams(25,26,0.0222222228f,1,0.2f,2), new WeaponParams(34,26,0.0166666675f,1,0.2f,2), 
				new WeaponParams(45,26,0.0133333337f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.TriLaser, 
			new WeaponParams[]{new WeaponParams(27,30,0.0166666675f,1,0.2f,2), new WeaponParams(36,30,0.0125f,1,0.2f,2), 
				new WeaponParams(48,30,0.00999999978f,1,0.2f,2)}),

		// Secondaries:

		new WeaponUpgradeStats(WeaponType.Bull, 
			new WeaponParams[]{new WeaponParams(150,4,0.111111112f,1,0.2f,2), new WeaponParams(205,4,0.0909090936f,1,0.2f,2), 
				new WeaponParams(265,4,0.0769230798f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.HoriPlateGlory, 
			new WeaponParams[]{new WeaponParams(140,5,0.0714285746f,1,0.2f,2), new WeaponParams(165,5,0.0588235296f,1,0.2f,2), 
				new WeaponParams(200,5,0.0500000007f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.Root, 
			new WeaponParams[]{new WeaponParams(130,6,0.0666666701f,1,0.2f,2), new WeaponParams(145,6,0.0555555559f,1,0.2f,2), 
				new WeaponParams(170,6,0.0476190485f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.ShieldEdge, 
			new WeaponParams[]{new WeaponParams(120,7,0.0666666701f,1,0.2f,2), new WeaponParams(135,7,0.0500000007f,1,0.2f,2), 
				new WeaponParams(155,7,0.0399999991f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.PowerEdge, 
			new WeaponParams[]{new WeaponParams(110,8,0.0476190485f,1,0.2f,2), new WeaponParams(122,8,0.0416666679f,1,0.2f,2), 
				new WeaponParams(137,8,0.037037038f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.PipeNet, 
			new WeaponParams[]{new WeaponParams(175,10,0.0333333351f,1,0.2f,2), new WeaponParams(200,10,0.0285714287f,1,0.2f,2), 
				new WeaponParams(265,10,0.025f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.HeavySnail, 
			new WeaponParams[]{new WeaponParams(180,12,0.0303030312f,1,0.2f,2), new WeaponParams(220,12,0.0227272734f,1,0.2f,2), 
				new WeaponParams(275,12,0.0181818176f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.Hornet, 
			new WeaponParams[]{new WeaponParams(150,14,0.0238095243f,1,0.2f,2), new WeaponParams(175,14,0.0217391308f,1,0.2f,2), 
				new WeaponParams(210,14,0.0199999996f,1,0.2f,2)}),

		new WeaponUpgradeStats(WeaponType.Bison, 
			new WeaponParams[]{new WeaponParams(200,15,0.0208333338f,1,0.2f,2), new WeaponParams(250,15,0.0178571437f,1,0.2f,2), 
				new WeaponParams(300,15,0.015625f,1,0.2f,2)}),
	};
}
