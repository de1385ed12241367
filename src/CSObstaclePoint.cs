/*
 * Marks one corner of an obstacle and reports its current world position.
 */
using UnityEngine;

public class CSObstaclePoint : MonoBehaviour {

	public Vector3 GetPosition() {
		return transform.position;
	}

}
