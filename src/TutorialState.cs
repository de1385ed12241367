/*
 * Where the player stands with the tutorial level.
 */
public enum TutorialState
{
	NotStarted,
	InProgress,
	Retaking,
	Finished
}
