/* Stand-in for the encrypted preferences plugin: values are kept as plain PlayerPrefs under the same key, no encryption. */
using UnityEngine;

public static class SecurePrefs
{
	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}
}
