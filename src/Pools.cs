/*
 * A fixed set of ready-made objects lent out and taken back. The constructor hides every item,
 * gives it a PoolItem that returns it here, and keeps it free. Push lends the first free item and
 * GetRandomItem a random one, both shown; an empty pool lends null. Return hides the item and puts
 * it back under the pool's parent; an item already free is left alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pools<T> where T : Component {

	private List<T> freeItems;

	private Transform parent;

	public Pools(List<T> items, Transform parent) {
		this.parent = parent;
		freeItems = new List<T>(items);
		foreach (T item in items) {
			PoolItem poolItem = item.GetComponent<PoolItem>();
			if (poolItem == null)
				poolItem = item.gameObject.AddComponent<PoolItem>();
			T pooled = item;
			poolItem.returnToPool = () => Return(pooled);
			item.gameObject.SetActive(false);
		}
	}

	public T Push() {
		return Lend(0);
	}

	public U GetRandomItem<U>() where U : Component {
		T item = Lend(Random.Range(0, freeItems.Count));
		return item != null ? item.GetComponent<U>() : null;
	}

	public void Return(T item) {
		if (freeItems.Contains(item))
			return;
		item.gameObject.SetActive(false);
		item.transform.parent = parent;
		freeItems.Add(item);
	}

	private T Lend(int index) {
		if (freeItems.Count == 0)
			return null;
		T item = freeItems[index];
		freeItems.RemoveAt(index);
		item.gameObject.SetActive(true);
		return item;
	}
}
