// Stands in for the PlayerPrefs extension script that the project used: bools and bool arrays
// kept through PlayerPrefs (a bool as an int 1/0, an array as a string of 1s and 0s).
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		string saved = PlayerPrefs.GetString (key);
		if (saved.Length == 0)
			return Enumerable.Repeat (defaultValue, defaultSize).ToArray ();
		return saved.Select (c => c == '1').ToArray ();
	}

	public static void SetBoolArray(string key, bool[] boolArray)
	{
		PlayerPrefs.SetString (key, string.Concat (boolArray.Select (b => b ? '1' : '0')));
	}
}
