/*
 * Turns the player's power-up upgrades into the run's bonuses: each level of the damage power-up
 * adds 10% weapon damage.
 */
using UnityEngine;

public class GSPowerupManager : MonoBehaviour
{
	public float damageMultiplier = 1f;

	public void Setup()
	{
		damageMultiplier = 1f + 0.1f * PlayerInfo.GetPowerupLevel(PowerupType.Damage);
	}
}
