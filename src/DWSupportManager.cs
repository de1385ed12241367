/*
 * Spends the supports used in a run and tells the player's control about them. Infinite ammo
 * makes basic bullets free for 30 seconds after its support is used.
 */
using UnityEngine;

public static class DWSupportManager
{
	const float INFINITE_AMMO_DURATION = 30f;

	static float infiniteAmmoUntil = -1f;

	public static void UseSupport(SupportType type)
	{
		PlayerInfo.AddSupport(type, -1);
		if (type == SupportType.InfiniteAmmo)
			infiniteAmmoUntil = Time.time + INFINITE_AMMO_DURATION;
		PlayerControl.SupportActivated(type);
	}

	public static bool InfiniteAmmo()
	{
		return Time.time < infiniteAmmoUntil;
	}
}
