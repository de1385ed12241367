/*
 * The ammo kinds; the pack kinds are bought in the shop and fill the counter of their base kind.
 */
public enum BulletType
{
	Basic,
	Piercing,
	Explo,
	Unlimited,
	BasicPack,
	PiercingPack,
	ExploPack
}
