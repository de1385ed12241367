/*
 * The upgradable power-ups of the robot.
 */
public enum PowerupType
{
	Damage,
	FireRate,
	Armor
}
