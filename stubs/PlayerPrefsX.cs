// Small replacement for the third-party array-prefs script: an int array kept over PlayerPrefs as
// its length under the key and each element under "key[i]".
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetInt(key, intArray.Length);
		for (int i = 0; i < intArray.Length; i++)
		{
			PlayerPrefs.SetInt(key + "[" + i + "]", intArray[i]);
		}
	}

	// A missing key gives an empty array.
	public static int[] GetIntArray(string key)
	{
		int[] intArray = new int[PlayerPrefs.GetInt(key)];
		for (int i = 0; i < intArray.Length; i++)
		{
			intArray[i] = PlayerPrefs.GetInt(key + "[" + i + "]");
		}
		return intArray;
	}
}
