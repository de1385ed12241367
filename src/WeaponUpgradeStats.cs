/*
 * A weapon's stats for each of its upgrade levels, the first entry being level 1.
 */
public class WeaponUpgradeStats
{
	public WeaponParams[] weaponParams;

	public WeaponUpgradeStats(WeaponType type, params WeaponParams[] weaponParams)
	{
		this.weaponParams = weaponParams;
	}
}
