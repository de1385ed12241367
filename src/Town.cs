/*
 * The moving world the road is laid in. The first street starts at startingAnchor, spawned
 * mutants and pickups live under spawnablesAnchor, and each placed road piece is taken under the
 * town, keeping its world position, so the whole road moves and turns with it.
 */
using UnityEngine;

public class Town : MonoBehaviour {

	public Transform startingAnchor;

	public Transform spawnablesAnchor;

	public void AddSegment(Transform segment) {
		segment.parent = transform;
	}
}
