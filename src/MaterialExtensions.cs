/*
 * Changes the tint color of a material in place, keeping the color parts that are not being set.
 */
using UnityEngine;

public static class MaterialExtensions {
	
	/// <summary>
	///  Sets the alpha value of a material.  Only works on materials with a main color.
	/// </summary>
	/// <param name="material"></param>
	/// <param name="newAlpha">The alpha value from 0-1</param>
	public static void SetAlpha(this Material material, float newAlpha) {
		try {
			var matColor = material.color;
			matColor.a = newAlpha;
			// Color is a struct, so the changed copy must be written back for the change to apply.
			// Any exception is swallowed.
			material.color = matColor;
		} catch {}
	}
	
	public static void SetGray(this Material material, float grayScale) {
		try {
			Color color = material.color;
			color.r = grayScale;
			color.g = grayScale;
			color.b = grayScale;
			material.color = color;
		}
		catch {}
	}
}
