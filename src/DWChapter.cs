/*
 * One chapter of the map: its id and name, the rewards paid once it is completed and its three
 * missions. It is completed when the three missions are done and the safe zone at the end of its
 * street was reached; reward claim and safe zone are kept in PlayerPrefs.
 */
using UnityEngine;

public class DWChapter
{
	public int ID;
	public string chapterName;
	public bool bossLevel;

	GSReward[] rewards;
	int[] missionIds;
	bool safeZone, rewardClaimed;

	public DWChapter(int id, string name, bool boss, GSReward[] rewards, DWMission[] missions)
	{
		ID = id;
		chapterName = name;
		bossLevel = boss;
		this.rewards = rewards;
		missionIds = new int[missions.Length];
		for (int i = 0; i < missions.Length; i++)
			missionIds[i] = missions[i].ID;
		Load();
	}

	public GSReward[] GetReward()
	{
		return rewards;
	}

	public int GetMissionID(int index)
	{
		return missionIds[index];
	}

	public void GetMissionStatus(out bool first, out bool second, out bool third)
	{
		first = DWMission.isMissionComplete(missionIds[0]);
		second = DWMission.isMissionComplete(missionIds[1]);
		third = DWMission.isMissionComplete(missionIds[2]);
	}

	public bool isCompleted()
	{
		bool first, second, third;
		GetMissionStatus(out first, out second, out third);
		return first && second && third && safeZone;
	}

	/// <summary>
	/// The first chapter is always open; every other one opens when the one before is completed.
	/// </summary>
	public bool isUnlocked()
	{
		DWChapter[] chapters = DWChapters.GetAllChapters();
		int index = System.Array.IndexOf(chapters, this);
		return index == 0 || chapters[index - 1].isCompleted();
	}

	public bool safeZoneReached()
	{
		return safeZone;
	}

	public void SetSafeZoneReached()
	{
		safeZone = true;
		Save();
	}

	public bool isRewardClaimed()
	{
		return rewardClaimed;
	}

	public void SetClaimedReward()
	{
		rewardClaimed = true;
		Save();
	}

	public bool IsBossLevel()
	{
		return bossLevel;
	}

	/// <summary>
	/// Feeds the current run to the missions: the mutants killed and coins collected so far, and
	/// the coins just spent on ammo (0 when only the run's counts are reported).
	/// </summary>
	public void UpdateMissions(int coinsSpent)
	{
		int killed = GameController.instance.GetZombiesKilled();
		int collected = GameController.instance.GetCoinsCollected();
		for (int i = 0; i < missionIds.Length; i++)
			DWMission.GetMissionByID(missionIds[i]).AddResult(killed, collected, coinsSpent);
	}

	public void Load()
	{
		safeZone = PlayerPrefs.GetInt("chapter." + ID + ".safeZone", 0) == 1;
		rewardClaimed = PlayerPrefs.GetInt("chapter." + ID + ".rewardClaimed", 0) == 1;
		for (int i = 0; i < missionIds.Length; i++)
			DWMission.GetMissionByID(missionIds[i]).Load();
	}

	void Save()
	{
		PlayerPrefs.SetInt("chapter." + ID + ".safeZone", safeZone ? 1 : 0);
		PlayerPrefs.SetInt("chapter." + ID + ".rewardClaimed", rewardClaimed ? 1 : 0);
		PlayerPrefs.Save();
	}
}
