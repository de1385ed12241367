/*
 * Adds a random pick, an in-place shuffle and debug printing to arrays.
 */
using System.Text;
using UnityEngine;

public static class ArrayExtensions {
	public static T GetRandom<T>(this T[] array) {
		// An empty array gives default(T) instead of throwing; the upper bound of Range is
		// exclusive, so every index can be chosen.
		if (array.Length == 0) return default(T);
		return array [Random.Range(0, array.Length)];
	}
	
	public static T[] Shuffle<T>(this T[] array) {
		// Fisher-Yates shuffle: each slot, from the end backward, swaps with a random slot at or
		// before it. The same array is changed and returned.
		for(int i = array.Length - 1; i > 0; i--) {
			int r = UnityEngine.Random.Range(0, i + 1);
			T temp = array[i];
			array[i] = array[r];
			array[r] = temp;
		}
		
		return array;
	}
	
	// For debugging purpose
	public static string ToPrintableString<T>(this T[] array) {
		if(array.Length > 0) {
			StringBuilder sb = new StringBuilder();

			sb.Append('{').Append(array[0]);

			for(int i=1; i<array.Length; i++) {
				sb.Append(", ").Append(array[i]);
			}

			sb.Append("}");

			return sb.ToString();
		}
		else
			return "{}";
	}

	public static string ToPrintableString<T>(this T[][] array) {
		if(array.Length > 0) {
			StringBuilder sb = new StringBuilder();
			
			// Each inner array is printed on its own tab-indented line between the outer braces.
			sb.Append("{\n\t").Append(array[0].ToPrintableString());
			
			for(int i=1; i<array.Length; i++) {
				sb.Append(",\n\t").Append(array[i].ToPrintableString());
			}
			
			sb.Append("\n}");
			
			return sb.ToString();
		}
		else
			return "{}";
	}
}
