/*
 * The weapon bonuses of what the robot wears. The stats start neutral; Setup turns off
 * overheating when the player owns the no-overheating reward.
 */
using UnityEngine;

public class GSClothing : MonoBehaviour
{
	[System.Serializable]
	public class Stats
	{
		public float damageMultiplier = 1f;
		public float firerateMultiplier = 1f;
		public bool nooverheating;
	}

	public Stats stats = new Stats();

	public void Setup()
	{
		stats.nooverheating = PlayerInfo.noOverheating;
	}
}
