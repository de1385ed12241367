/*
 * Runs the three timed powers: fly, fury and punch. Each has a 0..1 readiness charge, an active
 * flag and a countdown timer. Each frame Update first tops up readiness on matching tutorial
 * steps. Then, only after SetRunning(true), it recharges idle powers outside the tutorial and
 * counts down active timers, sending animation cues to PlayerControl as remaining time crosses
 * fixed thresholds. Activate methods refuse while any power is active or the charge is below 1;
 * otherwise they set the multipliers, have GameController recount and drive the weapon, and play a
 * clip. Deactivation restores the multipliers to 1 and calls Invulnerability(1). Setup resets
 * everything and leaves the game stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GSSpecialPowers : MonoBehaviour
{
    /// <summary>
    /// All values are seconds compared against Time.deltaTime countdowns; the FLY_LANDING_* values
    /// are remaining-time thresholds on flyTimer, in the order 0.42, then 0.22, then 0.12.
    /// </summary>
    public static float  FLY_DURATION = 5f;
    public static float  FLY_LANDING_TIME = 0.42f;
    public static float  FLY_LANDING_ON_GROUND = 0.22f;
    public static float  FLY_LANDING_STOP = 0.12f;
    /// <summary>
    /// FURY_STOPPING_TIME and FURY_DELAY are measured against remaining furyTimer; PUNCH_DELAY is
    /// passed to the weapon before the punch lands.
    /// </summary>
    public static float  FURY_DURATION = 7f;
    public static float  FURY_DELAY = 1.2f;
    public static float  FURY_STOPPING_TIME = 0.3f;
    public static float  PUNCH_DURATION = 0.3f;
    public static float  PUNCH_DELAY = 0.15f;
    public static float  PUNCH_STUN_DURATION = 10f;

    /// <summary>
    /// Charge from 0 to 1; a power can activate only at exactly 1.
    /// </summary>
    public float flyReady;
    public float furyReady;
    public float punchReady;
    
    public bool flyActive;
    public bool furyActive;
    public bool punchActive;

    /// <summary>
    /// Remaining seconds of each active power; only values above 0 are counted down.
    /// </summary>
    float flyTimer;
    float furyTimer;
    float punchTimer;

    /// <summary>
    /// True from the point where 80% of flight time remains until the landing cue; ForceLanding
    /// does nothing otherwise.
    /// </summary>
    bool canFlyBeStopped;

    private bool isGameRunning;

    /// <summary>
    /// Set to 0, 2 or 1.5 by the powers and back to 1 on deactivation, each change followed by
    /// RecountGameParameters.
    /// </summary>
    public float damageReductionMultiplier;
    public float damageMultiplier;
    public float fireRateMultiplier;

    public AudioClip[] powersClips;
    private AudioSource audioSource;

    private bool furyMessageActivated;
    private bool flyMessageActivated;
    private bool punchMessageActivated;

    // Start is called before the first frame update
    void Start()
    {
        // audioSource is assigned nowhere else, so a new AudioSource is always added here and its
        // volume is scaled once.
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();
        
        audioSource.volume *= DWSettings.sfx_volume;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the isGameRunning check, so tutorial readiness is topped up even while the
        // game is stopped.
        TutorialUpdateCheck();

        if (!isGameRunning)
            return;

        // Passive recharge pauses for the whole tutorial.
        if (!GSTutorialController.instance.IsTutorialInProgress())
        {
            TimeChargeFly();
            TimeChargeFury();
            TimeChargePunch();
        }

        if (flyTimer > 0f)
        {
            flyTimer -= Time.deltaTime;
            // The fly charge drains alongside the timer, going from 1 to 0 across 5 s; a 0.02 s
            // frame removes 0.004.
            flyReady -= Time.deltaTime / FLY_DURATION;

            // The pattern "timer + deltaTime above T and timer at or below T" fires once, on the
            // frame the countdown crosses T; here T is 4 s.
            if (flyTimer < (FLY_DURATION * 0.8f) && flyTimer + Time.deltaTime >= (FLY_DURATION * 0.8f))
            {
                canFlyBeStopped = true;
            }

            // Deactivation is checked before the landing cues, so a long frame that jumps from
            // above 0.42 to below 0 deactivates and then still fires all three cues in order.
            if (flyTimer <= 0f)
            {
                DeactivateFly();
            }

            if (flyTimer + Time.deltaTime > FLY_LANDING_TIME && flyTimer <= FLY_LANDING_TIME)
            {
                PlayerControl.instance.Triger("FLY_END");
                canFlyBeStopped = false;
            }

            if (flyTimer + Time.deltaTime > FLY_LANDING_ON_GROUND && flyTimer <= FLY_LANDING_ON_GROUND)
            {
                PlayerControl.instance.LandingOnGround();
            }

            if (flyTimer + Time.deltaTime > FLY_LANDING_STOP && flyTimer <= FLY_LANDING_STOP)
            {
                PlayerControl.instance.LandingStop();
            }
        }

        if (furyTimer > 0f)
        {
            // Fury sends FuryStop when 0.3 s remain, then DeactivateFury and FuryEnd when the
            // timer reaches 0.
            furyTimer -= Time.deltaTime;
            if (furyTimer <= 0f)
            {
                DeactivateFury();
                PlayerControl.instance.FuryEnd();
            }

            if (furyTimer + Time.deltaTime > FURY_STOPPING_TIME && furyTimer <= FURY_STOPPING_TIME)
            {
                PlayerControl.instance.FuryStop();
            }
        }

        if (punchTimer > 0f)
        {
            punchTimer -= Time.deltaTime;
            if (punchTimer <= 0f)
            {                
                DeactivatePunch();
            }
        }
    }

    public void Setup()
    {
        Reset();
    }

    /// <summary>
    /// Unity also calls a method named Reset on a MonoBehaviour when the component is reset in the
    /// editor.
    /// </summary>
    private void Reset()
    {
        flyReady = 0f;
        furyReady = 0f;
        punchReady = 0f;

        flyActive = false;
        furyActive = false;
        punchActive = false;

        flyTimer = 0f;
        furyTimer = 0f;
        punchTimer = 0f;

        // Timers and charging stay frozen until SetRunning(true).
        isGameRunning = false;

        damageReductionMultiplier = 1f;
        damageMultiplier = 1f;
        fireRateMultiplier = 1f;
    }

    public void ChargeSpecialPowers()
    {
    }

    private void TimeChargeFly()
    {
        if (flyActive)
            return;

        // Integer division does not truncate here because Time.deltaTime is a float, so fly fills
        // in 60 s, fury in 120 s and punch in 40 s.
        flyReady += Time.deltaTime * 1 / 60;
        if (flyReady > 1f)
        {
            flyReady = 1;
        }
    }

    private void TimeChargeFury()
    {
        if (furyActive)
            return;

        furyReady += Time.deltaTime * 1 / 120;
        if (furyReady > 1f)
        {
            furyReady = 1;
        }        
    }

    private void TimeChargePunch()
    {
        if (punchActive)
            return;

        punchReady += Time.deltaTime * 1 / 40;
        if (punchReady > 1f)
        {
            punchReady = 1;
        }
    }

    /// <summary>
    /// The Set*Progress methods clamp outside values, so 1.3 becomes 1 and -0.2 becomes 0.
    /// </summary>
    public void SetFlyProgress(float value)
    {
        flyReady = Mathf.Clamp01(value);        
    }

    public void SetFuryProgress(float value)
    {
        furyReady = Mathf.Clamp01(value);
    }

    public void SetPunchProgress(float value)
    {
        punchReady = Mathf.Clamp01(value);
    }

    public bool IsAnySpecialPowerActive()
    {
        return flyActive || furyActive || punchActive;
    }

    /// <summary>
    /// Unlike fury and punch, fly does not zero its charge here; Update drains it over the flight.
    /// Shooting is blocked for the full flight.
    /// </summary>
    public bool ActivateFly()
    {
        if (IsAnySpecialPowerActive())
            return false;

        if (flyReady < 1f)
            return false;

        flyTimer = FLY_DURATION;

        GameController.instance.weapon.BlockShooting(FLY_DURATION);

        damageReductionMultiplier = 0;

        GameController.instance.RecountGameParameters();        

        // Clip indices are 0 for fly, 1 for fury and 2 for punch, so powersClips needs at least
        // three entries.
        StartCoroutine(PlaySoundWithDelay(0, 0f, 1.2f));

        PlayerControl.instance.Triger("COMBO_FLY");

        flyMessageActivated = false;

        flyActive = true;

        return true;
    }

    /// <summary>
    /// Natural end of flight; shooting is not unblocked here because the block was set for the full
    /// FLY_DURATION.
    /// </summary>
    public void DeactivateFly()
    {
        PlayerControl.instance.LandingRun();

        damageReductionMultiplier = 1f;

        GameController.instance.RecountGameParameters();

        flyActive = false;

        GameController.instance.health.Invulnerability(1);
    }

    /// <summary>
    /// Ends flight at once without landing cues, unblocking shooting for the time that was left;
    /// the partly drained fly charge is kept.
    /// </summary>
    public void CancelFly()
    {
        GameController.instance.weapon.UnblockShooting(flyTimer);

        flyTimer = 0;
        canFlyBeStopped = false;
        damageReductionMultiplier = 1f;

        GameController.instance.RecountGameParameters();

        flyActive = false;

        GameController.instance.health.Invulnerability(1);
    }

    /// <summary>
    /// Moves the timer to just above FLY_LANDING_TIME so the landing cue fires on the next frame.
    /// Example: at 3.0 s remaining, shooting is unblocked by 3.0 − 0.42 − 0.01 = 2.57 s and the
    /// timer becomes 0.43.
    /// </summary>
    public void ForceLanding()
    {
        if (canFlyBeStopped)
        {
            GameController.instance.weapon.UnblockShooting(flyTimer - FLY_LANDING_TIME - 0.01f);
            flyTimer = FLY_LANDING_TIME + 0.01f;
            canFlyBeStopped = false;
        }
    }

    public bool ActivateFury()
    {
        if (IsAnySpecialPowerActive())
            return false;

        if (furyReady < 1f)
            return false;

        furyReady = 0f;

        furyTimer = FURY_DURATION;

        damageReductionMultiplier = 0;
        damageMultiplier = 2;
        fireRateMultiplier = 1.5f;

        GameController.instance.RecountGameParameters();
        // The weapon's fury ends at the stopping point: 7 − 0.3 = 6.7 s, after a 1.2 s delay.
        GameController.instance.weapon.ActivateFury(FURY_DURATION - FURY_STOPPING_TIME, FURY_DELAY);


        StartCoroutine(PlaySoundWithDelay(1, 0f, 1f));

        PlayerControl.instance.Triger("COMBO_FURY");

        furyMessageActivated = false;

        furyActive = true;

        return true;
    }

    public void DeactivateFury()
    {
        damageReductionMultiplier = 1f;
        damageMultiplier = 1f;
        fireRateMultiplier = 1f;

        GameController.instance.RecountGameParameters();
        
        furyActive = false;

        GameController.instance.health.Invulnerability(1);
    }

    /// <summary>
    /// Ignored when fury is inactive or already inside the last 0.3 s. Within the first 1.2 s, the
    /// rest of the delay plus the stopping time remains; at 6.5 s that gives 6.5 − 7 + 1.2 + 0.3 =
    /// 1.0. Otherwise the timer drops to 0.4. The weapon then gets furyTimer − 0.3 + 0.15 seconds,
    /// so 0.4 gives 0.25.
    /// </summary>
    public void ForceFuryStop()
    {
        if (!furyActive)
            return;

        if (furyTimer <= FURY_STOPPING_TIME)
            return;
        
        if (furyTimer > (FURY_DURATION - FURY_DELAY ))
        {
            furyTimer = furyTimer - FURY_DURATION + FURY_DELAY + FURY_STOPPING_TIME;
        }
        else
        {
            furyTimer = FURY_STOPPING_TIME + 0.1f;
        }

        GameController.instance.weapon.SetFuryDuration(furyTimer - FURY_STOPPING_TIME + 0.15f);
    }

    public bool ActivatePunch()
    {
        if (IsAnySpecialPowerActive())
            return false;

        if (punchReady < 1f)
            return false;

        punchReady = 0f;        

        punchTimer = PUNCH_DURATION;

        damageReductionMultiplier = 0;

        GameController.instance.RecountGameParameters();

        // Shooting is blocked for 0.3 − 0.15 = 0.15 s; the weapon punch lands after 0.15 s and
        // stuns for 10 s.
        GameController.instance.weapon.BlockShooting(PUNCH_DURATION - PUNCH_DELAY);
        GameController.instance.weapon.ActivatePunch(PUNCH_DELAY, PUNCH_STUN_DURATION);

        StartCoroutine(PlaySoundWithDelay(2, 0f, 1f));

        PlayerControl.instance.Triger("COMBO_WAVE");

        PlayerControl.instance.StartPoweruPunch();

        punchMessageActivated = false;

        punchActive = true;

        return true;
    }

    public void DeactivatePunch()
    {
        damageReductionMultiplier = 1f;

        GameController.instance.RecountGameParameters();

        PlayerControl.instance.StopPowerPunch();

        punchActive = false;

        GameController.instance.health.Invulnerability(1);
    }

    public void SetRunning(bool running)
    {
        isGameRunning = running;
    }

    /// <summary>
    /// Pitch is applied before the wait; the clip is chosen and played after it.
    /// </summary>
    IEnumerator PlaySoundWithDelay(int powerType, float delay, float pitch)
    {
        audioSource.pitch = pitch;

        yield return new WaitForSeconds(delay);
        audioSource.clip = powersClips[powerType];        
        audioSource.Play();
    }

    /// <summary>
    /// On the matching tutorial step the charge is held at 1 every frame while that power is
    /// inactive, so the player can always trigger it.
    /// </summary>
    private void TutorialUpdateCheck()
    {
        if (!GSTutorialController.instance.IsTutorialInProgress())
            return;

        if (GSTutorialController.instance.GetCurrentStep() == GSTutorialController.TutorialStep.ClickSpecialPowerFly)
        {
            if (!flyActive)
                flyReady = 1f;
        }

        if (GSTutorialController.instance.GetCurrentStep() == GSTutorialController.TutorialStep.ClickSpecialPowerFury)
        {
            if (!furyActive)
                furyReady = 1;
        }

        if (GSTutorialController.instance.GetCurrentStep() == GSTutorialController.TutorialStep.ClickSpecialPowerStun)
        {
            if (!punchActive)
                punchReady = 1;
        }
    }
}
