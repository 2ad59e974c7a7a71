// Stand-in for the PlayerPrefsX helper (global namespace): booleans kept in UnityEngine.PlayerPrefs as the ints 1 and 0.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	/// <summary>
	/// The stored value, or defaultValue when the key was never set.
	/// </summary>
	public static bool GetBool(string name, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(name))
		{
			return defaultValue;
		}
		return PlayerPrefs.GetInt(name) == 1;
	}
}
