/*
 * The ways the player can leave a turn piece.
 */
public enum Direction
{
	Left,
	Right,
	Front
}
