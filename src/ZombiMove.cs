/*
 * Reacts to a mutant's attack on the player by playing the robot's hit cue.
 */
public static class ZombiMove {

	public static void OnDamage() {
		PlayerControl.instance.Triger("HIT");
	}
}
