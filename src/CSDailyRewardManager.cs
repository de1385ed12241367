/*
 * Works out which daily reward the player may claim. It compares the current day, taken from a
 * timestamp in seconds fetched from a server, with the last claimed day and tier stored in secure
 * preferences. Awake subscribes TimeDownloaded and starts the download, which sets currentDay and
 * isNewDay once it arrives. CheckCurrentRewardTier, called by GetCurrentRewardTier and
 * ClaimReward, loads the stored record and picks the tier. A claim awards the reward, stores the
 * new day and tier, and fetches the time again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CSDailyRewardManager : MonoBehaviour
{
    public static CSDailyRewardManager instance;

    public delegate void OnTimeDownloaded(double time);
    private event OnTimeDownloaded onTimeDownloadedEvent;

    private const string DOMAIN_NAME = "";

    /// <summary>
    /// Preference key under which the "day;tier" record is stored.
    /// </summary>
    private const string DAILY_REWARD_KEY = "dailyRewardSecretKey";

    private int currentRewardTier;
    /// <summary>
    /// Stays -1 until Load runs; TimeDownloaded loads the record before comparing days.
    /// </summary>
    private int lastRewardTier = -1;
    private int lastDay = -1;

    private bool isNewDay;
    private int currentDay;

    public readonly GSReward[] dailyRewards = new GSReward[]
    {
        new GSReward(GSRewardType.Coins, 2500),
        new GSReward(GSRewardType.BulletsRegular, 5000),
        new GSReward(GSRewardType.Crystals, 3000),
        new GSReward(GSRewardType.BulletsPiercing, 2500),
        new GSReward(GSRewardType.Coins, 10000),
        new GSReward(GSRewardType.Crystals, 6000),
        new GSReward(GSRewardType.Clothing, 8)
    };

    #region MONOBEHAVIOUR

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        onTimeDownloadedEvent += TimeDownloaded;

        GetTimeFromInternet();
    }

    private void OnDisable()
    {
        onTimeDownloadedEvent -= TimeDownloaded;
    }
    #endregion

    /// <summary>
    /// Save most recent day and reward tier to secure prefs.
    /// </summary>
    public void Save()
    {
        // Stored as "lastDay;lastRewardTier", the format Load splits on ';'.
        SecurePrefs.SetString(DAILY_REWARD_KEY, lastDay.ToString() + ";" + lastRewardTier);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Load last day and reward tier to be compared with current day.
    /// </summary>
    public void Load()
    {
        // With no record yet, one is written for currentDay at tier 0.
        if (!PlayerPrefs.HasKey(DAILY_REWARD_KEY))
        {
            SecurePrefs.SetString(DAILY_REWARD_KEY, currentDay.ToString() + ";" + 0);
            PlayerPrefs.Save();
        }

        string[] data = SecurePrefs.GetString(DAILY_REWARD_KEY, currentDay.ToString() + ";" + 0).Split(new char[]{ ';'});

        // The stored text must hold two integers separated by ';'.
        lastDay = int.Parse(data[0]);
        lastRewardTier = int.Parse(data[1]);
    }

    /// <summary>
    /// Compares last day and last reward tier to the current so we can change the rewards if it's a new day.
    /// </summary>
    private void CheckCurrentRewardTier()
    {
        Load();

        // Tier 0 means nothing to claim, because ClaimReward awards only tiers above 0. isNewDay
        // comes from the last download, not from the Load just done. On a new day the tier moves
        // one past the stored one: a stored tier 2 gives tier 3, which selects dailyRewards[2].
        if (!isNewDay)
        {
            currentRewardTier = 0;
        }
        else
        {
            currentRewardTier = lastRewardTier + 1;
        }
    }

    /// <summary>
    /// Get the current reward tier.
    /// </summary>
    public int GetCurrentRewardTier()
    {
        CheckCurrentRewardTier();
        return currentRewardTier;
    }

    /// <summary>
    /// Get last reward tier (if any).
    /// </summary>
    public int GetLastRewardTier()
    {
        return lastRewardTier;
    }

    /// <summary>
    /// Claim current reward if possible.
    /// </summary>
    public void ClaimReward()
    {
        CheckCurrentRewardTier();

        if (currentRewardTier > 0)
        {
            PlayerInfo.Award(dailyRewards[currentRewardTier - 1]);
            PlayerInfo.Save();

            lastDay = currentDay;
            lastRewardTier = currentRewardTier;
            isNewDay = false;
            Save();

            GetTimeFromInternet();
        }
    }

    public void GetTimeFromInternet()
    {
        StartCoroutine(DownloadTime());
    }

    private IEnumerator DownloadTime()
    {
        WWW www = new WWW(DOMAIN_NAME + "getTime.php");
        yield return www;

        // The response body must be longer than 9 characters and parse as an int before the time
        // is passed on.
        if (www.error == null && www.text.Length > 9)
        {
            int time = 0;
            if (int.TryParse(www.text, out time))
            {
                double timestamp = time;

                if (onTimeDownloadedEvent != null)
                {
                    onTimeDownloadedEvent(timestamp);
                }
            }
        }
        // The event is cleared after every attempt, successful or not, so later downloads raise it
        // only if a handler is added again.
        onTimeDownloadedEvent = null;
        www.Dispose();
    }

    private void TimeDownloaded(double time)
    {
        // time is cast to int before the division, so this is a whole-day count: 1,000,000 s gives
        // day 11.
        Load();
        currentDay = (int) time / (86400);

        isNewDay = currentDay != lastDay;
    }
}
