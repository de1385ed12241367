/*
 * Sits on every object a Pools keeps; Remove hands the object back to the pool that lent it.
 */
using UnityEngine;

public class PoolItem : MonoBehaviour {

	/// <summary>
	/// Set by the owning pool when the object joins it.
	/// </summary>
	public EventExtensions.EventDelegate returnToPool;

	public void Remove() {
		returnToPool();
	}
}
