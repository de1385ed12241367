/*
 * Lends the pieces that shape a street: straights from RoadContener, final turns (corners and
 * crossings, one pool per turn prefab) and the end pieces of a limited-length level. Init makes
 * the pools under this object.
 */
using UnityEngine;

public class RoadSegmentManager : MonoBehaviour {

	[SerializeField]
	private GameObject[] finalTurnPrefabs = new GameObject[0];

	[SerializeField]
	private GameObject[] lastSegmentPrefabs = new GameObject[0];

	[Range(1, 10)]
	public int turnCopies = 3;

	private Pools<RoadSegment>[] finalTurnPools;

	public Pools<RoadSegment> lastSegmentPool;

	public void Init() {
		finalTurnPools = new Pools<RoadSegment>[finalTurnPrefabs.Length];
		for (int i = 0; i < finalTurnPrefabs.Length; i++) {
			finalTurnPools[i] = RoadContener.FillPool(new GameObject[] { finalTurnPrefabs[i] }, turnCopies, transform);
		}
		lastSegmentPool = RoadContener.FillPool(lastSegmentPrefabs, 1, transform);
	}

	public RoadSegment GetStraight() {
		return RoadContener.INSTANCE.RoadSegments.Push();
	}

	public TurnRoadSegment GetFinalTurn() {
		return finalTurnPools[Random.Range(0, finalTurnPools.Length)].Push() as TurnRoadSegment;
	}

	/// <summary>
	/// Lends a turn from the first pool whose prefab has the given type; null when none has.
	/// </summary>
	public TurnRoadSegment GetFinalTurn(RoadSegment.Type type) {
		for (int i = 0; i < finalTurnPrefabs.Length; i++) {
			if (finalTurnPrefabs[i].GetComponent<RoadSegment>().type == type) {
				return finalTurnPools[i].Push() as TurnRoadSegment;
			}
		}
		return null;
	}
}
