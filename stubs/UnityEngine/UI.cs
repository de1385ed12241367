/* Stand-in for the Unity engine: UI (UnityEngine.UI) - Graphic, Text, Image, Button, Canvas, HorizontalLayoutGroup. Nothing is drawn. */

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;

		// The colour is set at once; without useAlpha the current alpha stays.
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a);
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		Sprite over;

		public Sprite sprite { get; set; }

		// Reads give the sprite shown: the override when there is one, else sprite.
		public Sprite overrideSprite { get { return over != null ? over : sprite; } set { over = value; } }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor { get; } = 1f;

		public static void ForceUpdateCanvases() { }
	}

	// Children are laid out by whoever builds the scene; the layout calls do nothing.
	public class HorizontalLayoutGroup : MonoBehaviour
	{
		public void CalculateLayoutInputHorizontal() { }
		public void CalculateLayoutInputVertical() { }
		public void SetLayoutHorizontal() { }
		public void SetLayoutVertical() { }
	}
}
