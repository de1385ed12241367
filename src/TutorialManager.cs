/*
 * Tells the game scene whether this run is the tutorial level; the game controller sets it when
 * the scene starts.
 */
public static class TutorialManager {

	public static TutorialState currentState;
}
