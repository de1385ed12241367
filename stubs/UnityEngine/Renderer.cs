/* Stand-in for the Unity engine: Renderer/MeshRenderer (own material copies on first read), RenderSettings, QualitySettings, Camera. */
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[0];

		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { Material[] m = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; m[0] = value; mats = m; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); }
		}

		public Material material
		{
			get { return mats.Length > 0 ? materials[0] : null; }
			set { sharedMaterial = value; if (value != null && value.owner == null) value.owner = this; }
		}

		// The first read gives this renderer its own copies, named "<name> (Instance)"; later reads return them.
		// A material assigned here that no other renderer owns is taken as this renderer's own, as Unity clones only shared ones.
		public Material[] materials
		{
			get
			{
				Material[] m = (Material[])mats.Clone();
				for (int i = 0; i < m.Length; i++)
				{
					if (m[i] != null && m[i].owner != this)
					{
						m[i] = new Material(m[i]) { name = m[i].name + " (Instance)" };
						m[i].owner = this;
					}
				}
				mats = m;
				return (Material[])m.Clone();
			}
			set
			{
				sharedMaterials = value;
				foreach (Material m in mats)
					if (m != null && m.owner == null) m.owner = this;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public static class QualitySettings
	{
		public static int pixelLightCount { get; set; } = 4;
		public static float shadowDistance { get; set; } = 150f;
	}

	public class Camera : Behaviour
	{
		public float farClipPlane { get; set; } = 1000f;
	}
}
