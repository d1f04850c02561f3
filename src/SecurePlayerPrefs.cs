/*
 * Reads and writes ints and strings straight through to PlayerPrefs. When a getter's key is absent
 * it returns the caller's default, and first stores that default if asked to, so later reads find
 * the key.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs with a default that can be saved when the key is missing.
/// </summary>
public static class SecurePlayerPrefs
{
	public static int GetInt(string a_Key, int a_Default, bool a_SaveDefaultIfMissing)
	{
		if (!PlayerPrefs.HasKey(a_Key))
		{
			// With the flag unset, a missing key stays missing and each read returns the default
			// again.
			if (a_SaveDefaultIfMissing)
				SetInt(a_Key, a_Default);
			return a_Default;
		}
		return PlayerPrefs.GetInt(a_Key);
	}
	
	public static void SetInt(string a_Key, int a_Value)
	{
		PlayerPrefs.SetInt(a_Key, a_Value);
	}
	
	public static string GetString(string a_Key, string a_Default, bool a_SaveDefaultIfMissing)
	{
		if (!PlayerPrefs.HasKey(a_Key))
		{
			if (a_SaveDefaultIfMissing)
				SetString(a_Key, a_Default);
			return a_Default;
		}
		return PlayerPrefs.GetString(a_Key);
	}
	
	public static void SetString(string a_Key, string a_Value)
	{
		PlayerPrefs.SetString(a_Key, a_Value);
	}
}
