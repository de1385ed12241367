/*
 * Sets the alpha of a renderer's own material instance and leaves its RGB unchanged.
 */
using UnityEngine;

public static class RendererExtensions {

	public static void SetMaterialAlpha(this Renderer renderer, float newAlpha) {
		var matColor = renderer.material.color;
		matColor.a = newAlpha;
		renderer.material.color = matColor;
	}
}
