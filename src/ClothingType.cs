/*
 * The robot skins; the integer value indexes the face, body and hair arrays of GSRobotModelController.
 */
public enum ClothingType
{
	Default,
	Military,
	Police,
	Ninja,
	Pirate,
	Cowboy,
	Punk,
	Space,
	Gold
}
