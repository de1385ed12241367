/*
 * A root object kept across scene loads; objects that must live on are parented to it.
 */
using UnityEngine;

public static class PersistentAnchor
{
	static Transform anchor;

	public static Transform Get()
	{
		if (anchor == null) {
			GameObject go = new GameObject("PersistentAnchor");
			Object.DontDestroyOnLoad(go);
			anchor = go.transform;
		}
		return anchor;
	}
}
