/*
 * Plays character voice lines for game events and limits them in three ways. A global cooldown
 * blocks any new line until the previous clip's length has passed. Each type also has its own
 * cooldown, and a cap on plays inside a 60-second window that opens at the type's first play.
 * Update counts every timer down each frame through CalculateTimes; Play refreshes the
 * availability flags from those timers, picks the clip, and after a successful play starts the
 * type's cooldown and counts the play. The per-type arrays are indexed by the enum's integer
 * value, so their size and order follow VoicecastType.
 */
using UnityEngine;

public class CSCharacterVoicecast : MonoBehaviour
{
    /* This class plays sounds that are related to the character and its state. 
     * They don't belong to the sound manager because they are personalized for 
     * the character.
     */

    #region ENUMS

    public enum VoicecastType
    {
        /// <summary>
        /// These values are used as indexes 0 to 14 into the per-type arrays created in Awake, so a
        /// new value also needs larger arrays there and cases in Play, GetDuration and
        /// GetMaxNrOfPlays.
        /// </summary>
        IncomingWave,
        EndOfWave,
        FinishLevel,
        MissionComplete,
        ShieldOver,
        ShieldRecovered,
        ShieldDepleting,
        HpDepleting,
        LowHp,
        HpDamage,
        NoAmmo,
        Cooldown,
        TargetDestroyed,
        SpecialPowerReady,
        Combo
    }

    #endregion

    #region VARIABLES

    /// <summary>
    /// Only the first component to wake is stored here, and Play reads its clips and AudioSource
    /// through this reference.
    /// </summary>
    public static CSCharacterVoicecast instance;
    public AudioSource audioSource;

    public AudioClip[] incomingWave;
    public AudioClip endOfWave;
    public AudioClip[] finishLevel;
    public AudioClip missionComplete;

    public AudioClip shieldOver;
    public AudioClip shieldRecovered;

    public AudioClip shieldDepleting;
    public AudioClip hpDepleting;
    public AudioClip lowHp;
    public AudioClip hpDamage;

    public AudioClip noAmmo;
    public AudioClip cooldown;
    public AudioClip targetDestroyed;
    public AudioClip specialPowerReady;

    public AudioClip[] combo;

    private float targetDestroyedMessageCooldown;

    /// <summary>
    /// Seconds until any voice line may play; Update lowers it every frame with no floor, and Play
    /// only checks whether it is above zero.
    /// </summary>
    float voicecastGlobalCooldown;

    /// <summary>
    /// Per-type state, one slot per VoicecastType: availability computed in Play, seconds left on
    /// the type's own cooldown, plays counted in the current window, the cap on those plays, and
    /// seconds left in that window.
    /// </summary>
    bool[] voicecastAbleToPlay;
    float[] voicecastCooldowns;
    int[] voicecastNrPlayed;
    int[] voicecastMaxNrOfPlays;
    float[] voicecastWindowTimeLeft;

    #endregion

    #region MONOBEHAVIOUR

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        targetDestroyedMessageCooldown = 0;
        voicecastGlobalCooldown = 0;

        // The size 15 matches the number of VoicecastType values.
        voicecastAbleToPlay = new bool[15];
        voicecastCooldowns = new float[15];
        voicecastNrPlayed = new int[15];
        voicecastMaxNrOfPlays = new int[15];
        voicecastWindowTimeLeft = new float[15];

        for (int i = 0; i < voicecastAbleToPlay.Length; i++)
        {
            voicecastAbleToPlay[i] = true;
            voicecastCooldowns[i] = 0;
            voicecastWindowTimeLeft[i] = 0;
            voicecastNrPlayed[i] = 0;
            // Caps are fixed at wake time from GetMaxNrOfPlays.
            voicecastMaxNrOfPlays[i] = GetMaxNrOfPlays((VoicecastType)i);
        }

        // The source volume is scaled by the sound setting only here, at wake time.
        audioSource.volume *= DWSettings.sfx_volume;
    }

    // Update is called once per frame
    void Update()
    {
        voicecastGlobalCooldown -= Time.deltaTime;

        CalculateTimes();
    }

    #endregion

    #region HELPER FUNCTIONS

    /// <summary>
    /// Plays a sound with these options.
    /// </summary>
    public void Play(VoicecastType type)
    {
        // A line that is still playing blocks every new request, whatever its type.
        if (voicecastGlobalCooldown > 0)
        {
            return;
        }

        if (audioSource == null)
        {
            return;
        }

        AudioClip soundEffect = new AudioClip();

        switch (type)
        {
            case VoicecastType.IncomingWave:
                // Random.Range with ints excludes the upper bound, so any clip in the array can be
                // picked.
                soundEffect = instance.incomingWave[Random.Range(0, instance.incomingWave.Length)];
                break;
            case VoicecastType.EndOfWave:
                soundEffect = instance.endOfWave;
                break;
            case VoicecastType.FinishLevel:
                soundEffect = instance.finishLevel[Random.Range(0, instance.finishLevel.Length)];
                break;
            case VoicecastType.MissionComplete:
                soundEffect = instance.missionComplete;
                break;
            case VoicecastType.ShieldOver:
                soundEffect = instance.shieldOver;
                break;
            case VoicecastType.ShieldRecovered:
                soundEffect = instance.shieldRecovered;
                break;
            case VoicecastType.ShieldDepleting:
                soundEffect = instance.shieldDepleting;
                break;
            case VoicecastType.HpDepleting:
                soundEffect = instance.hpDepleting;
                break;
            case VoicecastType.LowHp:
                soundEffect = instance.lowHp;
                break;
            case VoicecastType.HpDamage:
                soundEffect = instance.hpDamage;
                break;
            case VoicecastType.NoAmmo:
                soundEffect = instance.noAmmo;
                break;
            case VoicecastType.Cooldown:
                soundEffect = instance.cooldown;
                break;
            case VoicecastType.TargetDestroyed:
                soundEffect = instance.targetDestroyed;
                break;
            case VoicecastType.SpecialPowerReady:
                soundEffect = instance.specialPowerReady;
                break;
            case VoicecastType.Combo:
                soundEffect = instance.combo[Random.Range(0, instance.combo.Length)];
                break;
            default:
                break;
        }

        // Availability is recomputed right before the check, from the timers as CalculateTimes
        // last left them.
        UpdateVoicecastsStatus();

        // Example for IncomingWave (cooldown 10 s, cap 3): plays at 0, 10 and 20 s pass, and a
        // request at 30 s is refused because the count is 3 and the window opened at 0 s still has
        // 30 s left; once that window runs out at 60 s the count drops to 0 and the line can play
        // again.
        if (voicecastAbleToPlay[(int)type])
        {
            instance.audioSource.PlayOneShot(soundEffect);
            voicecastGlobalCooldown = soundEffect.length;

            SetCooldownOnSound(type, GetDuration(type));
            AddOneShotPlay(type);
            TryAddingTimeAfterFirstPlay(type);
        }
    }

    void SetCooldownOnSound(VoicecastType type, float duration)
    {
        voicecastCooldowns[(int)type] = duration;
    }

    void AddOneShotPlay(VoicecastType type)
    {
        voicecastNrPlayed[(int)type]++;
    }

    /// <summary>
    /// The 60-second window opens only on the first play. Later plays do not extend it, so the cap
    /// counts plays within 60 seconds of the first one.
    /// </summary>
    void TryAddingTimeAfterFirstPlay(VoicecastType type)
    {
        if (voicecastNrPlayed[(int)type] == 1)
        {
            voicecastWindowTimeLeft[(int)type] = 60;
        }
    }

    /// <summary>
    /// Counts both per-type timers down and clamps them at zero. When a window timer drops below
    /// zero the play count is cleared; an idle timer at zero goes below zero again on the next
    /// frame, so a count is only kept while a window is open.
    /// </summary>
    void CalculateTimes()
    {
        for (int i = 0; i < voicecastCooldowns.Length; i++)
        {
            voicecastCooldowns[i] -= Time.deltaTime;
            if (voicecastCooldowns[i] < 0)
            {
                voicecastCooldowns[i] = 0;
            }

            voicecastWindowTimeLeft[i] -= Time.deltaTime;
            if (voicecastWindowTimeLeft[i] < 0)
            {
                voicecastWindowTimeLeft[i] = 0;
                voicecastNrPlayed[i] = 0;
            }
        }
    }

    /// <summary>
    /// Calculates which voicecasts are currently available.
    /// </summary>
    void UpdateVoicecastsStatus()
    {
        for (int i = 0; i < voicecastAbleToPlay.Length; i++)
        {
            // A type is blocked while its own cooldown runs, or while its window is open and its
            // play count has reached the cap.
            voicecastAbleToPlay[i] = (voicecastCooldowns[i] > 0 || (voicecastWindowTimeLeft[i] > 0 && voicecastNrPlayed[i] >= voicecastMaxNrOfPlays[i]) ? false : true);
        }
    }

    /// <summary>
    /// Seconds of per-type cooldown started after a successful play; 0 means the type is held back
    /// only by the global cooldown and its play cap.
    /// </summary>
    float GetDuration(VoicecastType type)
    {
        switch (type)
        {
            case VoicecastType.IncomingWave:
                return 10;
            case VoicecastType.EndOfWave:
                return 10;
            case VoicecastType.FinishLevel:
                return 0;
            case VoicecastType.MissionComplete:
                return 0;
            case VoicecastType.ShieldOver:
                return 10;
            case VoicecastType.ShieldRecovered:
                return 0;
            case VoicecastType.ShieldDepleting:
                return 5;
            case VoicecastType.HpDepleting:
                return 5;
            case VoicecastType.LowHp:
                return 0;
            case VoicecastType.HpDamage:
                return 5;
            case VoicecastType.NoAmmo:
                return 3;
            case VoicecastType.Cooldown:
                return 2;
            case VoicecastType.TargetDestroyed:
                return 5;
            case VoicecastType.SpecialPowerReady:
                return 2;
            case VoicecastType.Combo:
                return 2;
            default:
                return 5;
        }
    }

    int GetNumberOfPlays(VoicecastType type)
    {
        return voicecastNrPlayed[(int)type];
    }

    /// <summary>
    /// Number of plays allowed for each type within one 60-second window.
    /// </summary>
    int GetMaxNrOfPlays(VoicecastType type)
    {
        switch (type)
        {
            case VoicecastType.IncomingWave:
                return 3;
            case VoicecastType.EndOfWave:
                return 1;
            case VoicecastType.FinishLevel:
                return 100;
            case VoicecastType.MissionComplete:
                return 100;
            case VoicecastType.ShieldOver:
                return 2;
            case VoicecastType.ShieldRecovered:
                return 2;
            case VoicecastType.ShieldDepleting:
                return 4;
            case VoicecastType.HpDepleting:
                return 4;
            case VoicecastType.LowHp:
                return 100;
            case VoicecastType.HpDamage:
                return 5;
            case VoicecastType.NoAmmo:
                return 100;
            case VoicecastType.Cooldown:
                return 100;
            case VoicecastType.TargetDestroyed:
                return 5;
            case VoicecastType.SpecialPowerReady:
                return 100;
            case VoicecastType.Combo:
                return 100;
            default:
                return 100;
        }
    }

    #endregion
}
