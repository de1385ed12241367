/*
 * The stats of one weapon at one upgrade level: damage per hit, shots per second, heat per shot,
 * heat lost per second, seconds before cooling starts and seconds of pause after an overheat.
 */
public class WeaponParams
{
	public float damage;
	public float fireRate;
	public float heatingRate;
	public float calmingRate;
	public float calmingDelay;
	public float overheatDelay;

	public WeaponParams(float damage, float fireRate, float heatingRate, float calmingRate, float calmingDelay, float overheatDelay)
	{
		this.damage = damage;
		this.fireRate = fireRate;
		this.heatingRate = heatingRate;
		this.calmingRate = calmingRate;
		this.calmingDelay = calmingDelay;
		this.overheatDelay = overheatDelay;
	}
}
