/*
 * Places a transform exactly where another one is, with the same world position and rotation.
 */
using UnityEngine;

public static class TransformExtensions {

	public static void CopyPosRotFrom(this Transform transform, Transform source) {
		transform.position = source.position;
		transform.rotation = source.rotation;
	}
}
