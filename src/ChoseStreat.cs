/*
 * Holds the side a turn piece sends the player to.
 */
public static class ChoseStreat
{
	public enum ChoseSide
	{
		FRONT,
		LEFT,
		RIGHT
	}
}
