/*
 * The weapons the player can own, in the order of GSWeapon.WEAPONS_STATS; None marks an empty slot.
 */
public enum WeaponType
{
	RadiatorBlaster,
	Laser,
	DualLaser,
	MultiRayLaser,
	ShieldBlaster,
	Blaster,
	Mosquito,
	Anvil,
	Prawn,
	BladeRing,
	PipeRhino,
	TriLaser,
	Bull,
	HoriPlateGlory,
	Root,
	ShieldEdge,
	PowerEdge,
	PipeNet,
	HeavySnail,
	Hornet,
	Bison,
	None = -1
}
