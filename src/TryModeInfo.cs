/*
 * Whether the current run only tries out equipment: no tasks, no replay, free ammo.
 */
public static class TryModeInfo
{
	public static bool tryModeActive;
}
