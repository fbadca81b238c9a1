/*
 * A static, in-memory set of named flags. An unknown key reads as the given default, setting a key
 * replaces its earlier value, and AllDelete empties the set.
 */
using System.Collections.Generic;

/// <summary>
/// シーンの間だけ持つデータ (保存しない)
/// </summary>
public static class Session
{
	private static readonly Dictionary<string, bool> booleans = new Dictionary<string, bool>();

	public static bool GetBoolean(string key, bool defaultvalue = false)
	{
		bool value;
		return booleans.TryGetValue(key, out value) ? value : defaultvalue;
	}

	public static void SetBoolean(string key, bool value)
	{
		booleans[key] = value;
	}

	public static void AllDelete()
	{
		booleans.Clear();
	}
}
