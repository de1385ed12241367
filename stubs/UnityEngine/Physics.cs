/* Stand-in for the Unity engine: Collider shapes and Physics.OverlapSphere over the live colliders (no simulation). */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal virtual bool Overlaps(Vector3 point, float radius)
		{
			return Vector3.Distance(transform.position, point) <= radius;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal override bool Overlaps(Vector3 point, float r)
		{
			return Vector3.Distance(transform.position + center, point) <= radius + r;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		// The box stays aligned with the world axes.
		internal override bool Overlaps(Vector3 point, float r)
		{
			Vector3 c = transform.position + center;
			Vector3 closest = new Vector3(Mathf.Clamp(point.x, c.x - size.x / 2, c.x + size.x / 2),
				Mathf.Clamp(point.y, c.y - size.y / 2, c.y + size.y / 2), Mathf.Clamp(point.z, c.z - size.z / 2, c.z + size.z / 2));
			return Vector3.Distance(closest, point) <= r;
		}
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(position, radius))
					hits.Add(c);
			}
			return hits.ToArray();
		}
	}
}
