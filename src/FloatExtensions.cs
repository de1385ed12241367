/*
 * Floors a float to an int, rounding toward negative infinity, so -1.5 gives -2.
 */
using UnityEngine;

public static class FloatExtensions {

	public static int ToFloorInt(this float num)
	{
		return Mathf.FloorToInt(num);
	}

}
