/*
 * Reads a typed value from nested string-keyed dictionaries using a backslash-separated path.
 */
using System;
using System.Collections.Generic;

public static class DictionaryExtensions {

	public static T GetFromPath<T>(this Dictionary<string, object> dict, string path) {
		// Example: "a\b\c" steps into a, then b, and returns c cast to T.
		string[] keys = path.Split('\\');

		object obj;

		var currentDict = dict;

		// Go through all of the dictionaries in the path
		for(int i = 0; i < keys.Length - 1; ++i) {
			obj = currentDict[keys[i]];

			if (obj is Dictionary<string, object>) {
				currentDict = currentDict[keys[i]] as Dictionary<string, object>;
			}
			else {
				throw new Exception ("Invalid dictionary path specified");
			}
		}

		// Retrieve the object type and the object
		obj = currentDict[keys[keys.Length - 1]];

		// A null value fails the is check, so it throws even when T is a reference type; a missing
		// key throws from the indexer.
		if (obj is T)
			return (T) obj;

		throw new Exception ("Requested field not found in the dictionary");
	}
}
