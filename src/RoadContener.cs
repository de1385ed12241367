/*
 * Holds the pool of straight road pieces, made at Awake as count copies of the straight prefab
 * under this object, and takes any pooled piece back. The level opens with the first free
 * straight. FillPool is the shared way road pools are made from prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadContener : MonoBehaviour {

	public static RoadContener INSTANCE;

	[SerializeField]
	private GameObject straightSegmentPrefab;

	[Range(0, 100)]
	public int count = 30;

	public Pools<RoadSegment> RoadSegments;

	void Awake() {
		INSTANCE = this;
		RoadSegments = FillPool(new GameObject[] { straightSegmentPrefab }, count, transform);
	}

	public RoadSegment GetFirst() {
		return RoadSegments.Push();
	}

	/// <summary>
	/// Resets the piece and sends it back to whichever pool lent it.
	/// </summary>
	public void Return(RoadSegment segment) {
		segment.Reset();
		segment.GetComponent<PoolItem>().Remove();
	}

	public static Pools<RoadSegment> FillPool(GameObject[] prefabs, int copies, Transform parent) {
		List<RoadSegment> segments = new List<RoadSegment>();
		foreach (GameObject prefab in prefabs) {
			for (int i = 0; i < copies; i++) {
				GameObject go = Instantiate(prefab);
				go.transform.parent = parent;
				segments.Add(go.GetComponent<RoadSegment>());
			}
		}
		return new Pools<RoadSegment>(segments, parent);
	}
}
