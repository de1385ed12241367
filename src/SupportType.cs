/*
 * The supports the player can take into a run; InfiniteAmmo makes basic bullets free while it lasts.
 */
public enum SupportType
{
	Grenade,
	Molotov,
	Defibrilator,
	InfiniteAmmo
}
