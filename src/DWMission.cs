/*
 * A chapter's task: kill mutants or collect coins in one run, or spend coins on ammo during runs.
 * Missions are known by id; their progress and completion are kept in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class DWMission
{
	public enum Type
	{
		KillMutants,
		CollectCoins,
		SpendCoins
	}

	public int ID;
	public Type type;
	public int target;
	public int progress;
	public bool complete;

	static readonly Dictionary<int, DWMission> missions = new Dictionary<int, DWMission>();

	public DWMission(int id, Type type, int target)
	{
		ID = id;
		this.type = type;
		this.target = target;
		missions[id] = this;
		Load();
	}

	public static DWMission GetMissionByID(int id)
	{
		return missions[id];
	}

	public static bool isMissionComplete(int id)
	{
		return missions[id].complete;
	}

	public string GetDescription()
	{
		switch (type) {
			case Type.KillMutants: return "Kill " + target + " mutants in one run";
			case Type.CollectCoins: return "Collect " + target + " coins in one run";
			default: return "Spend " + target + " coins on ammo in runs";
		}
	}

	/// <summary>
	/// Kills and coins count the best run, spending adds up; reaching the target completes.
	/// </summary>
	public void AddResult(int mutantsKilled, int coinsCollected, int coinsSpent)
	{
		if (complete)
			return;
		switch (type) {
			case Type.KillMutants: progress = Mathf.Max(progress, mutantsKilled); break;
			case Type.CollectCoins: progress = Mathf.Max(progress, coinsCollected); break;
			case Type.SpendCoins: progress += coinsSpent; break;
		}
		if (progress >= target)
			SetComplete();
		else
			Save();
	}

	public void SetComplete()
	{
		complete = true;
		Save();
	}

	public void Load()
	{
		progress = PlayerPrefs.GetInt("mission." + ID + ".progress", 0);
		complete = PlayerPrefs.GetInt("mission." + ID + ".complete", 0) == 1;
	}

	void Save()
	{
		PlayerPrefs.SetInt("mission." + ID + ".progress", progress);
		PlayerPrefs.SetInt("mission." + ID + ".complete", complete ? 1 : 0);
		PlayerPrefs.Save();
	}
}
