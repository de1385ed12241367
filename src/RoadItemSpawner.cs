/*
 * Puts road items on the segments of each new street once the run has started: at most one per
 * segment, a random prefab of itemPrefabs with the chance spawnChance, under the town's spawnables
 * anchor. When a new street begins, the items of the street before the previous one are destroyed,
 * the same way the road keeps only the street behind and the current one.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadItemSpawner : MonoBehaviour {

	public GameObject[] itemPrefabs = new GameObject[0];

	[Range(0f, 1f)]
	public float spawnChance = 0.5f;

	private Transform parent;

	private bool running;

	private List<GameObject> currentItems = new List<GameObject>();

	private List<GameObject> lastItems = new List<GameObject>();

	public void Init(Transform spawnablesAnchor) {
		parent = spawnablesAnchor;
	}

	public void RunStarted() {
		running = true;
	}

	public void ChangeStreet() {
		foreach (GameObject item in lastItems) {
			Destroy(item);
		}
		lastItems = currentItems;
		currentItems = new List<GameObject>();
	}

	public void SpawnRandom(Transform anchor) {
		if (!running || itemPrefabs.Length == 0 || Random.Range(0f, 1f) > spawnChance)
			return;
		currentItems.Add(Instantiate(itemPrefabs.GetRandom(), anchor.position, anchor.rotation, parent));
	}
}
