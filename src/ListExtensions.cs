/*
 * Adds remove-and-return, random removal and debug printing to lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ListExtensions {
	public static T Pop<T>(this List<T> list, int index) {
		// An index at or past the end gives default(T); a negative index still throws from the
		// indexer.
		if (list.Count <= index)
			return default(T);
		
		T item = list[index];
		list.RemoveAt(index);
		
		return item;
	}
	
	public static T PopRandom<T>(this List<T> list) {
		if (list.Count == 0)
			return default(T);
		
		// The upper bound of Range is exclusive, so each current item is equally likely to be
		// removed.
		return list.Pop(UnityEngine.Random.Range(0, list.Count));
	}
	
	
	// For debugging purpose
	public static string ToPrintableString<T>(this List<T> list) {
		if(list.Count > 0) {
			StringBuilder sb = new StringBuilder();
			
			sb.Append('[').Append(list[0]);
			
			for(int i=1; i<list.Count; i++) {
				sb.Append(", ").Append(list[i]);
			}
			
			sb.Append(']');
			
			return sb.ToString();
		}
		else
			return "[]";
	}
}
