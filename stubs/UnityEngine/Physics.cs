/* Stand-in for the Unity engine: Collider, SphereCollider and Physics.OverlapSphere over the active colliders (no simulation). */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal virtual float radius { get { return 0f; } }
	}

	// Unity's default sphere: radius 0.5 around the object.
	public class SphereCollider : Collider
	{
		internal override float radius { get { return 0.5f; } }
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.transform.position, position) <= radius + c.radius)
					hits.Add(c);
			return hits.ToArray();
		}
	}
}
