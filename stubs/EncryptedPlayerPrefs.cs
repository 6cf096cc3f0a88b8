// Stand-in for EncryptedPlayerPrefs: the values are kept, unencrypted, in a file so that a save
// outlives the run. Its place is the setting BOWLING_SAVE_FILE, or FilePath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class EncryptedPlayerPrefs
{
	public static string FilePath = Environment.GetEnvironmentVariable("BOWLING_SAVE_FILE") ?? "bowling_save.txt";
	static string loadedFrom;
	static Dictionary<string, string> values;

	static Dictionary<string, string> Values()
	{
		if (loadedFrom == FilePath) return values;
		loadedFrom = FilePath;
		values = File.Exists(FilePath)
			? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();
		return values;
	}

	public static string LoadString(string key, string defaultValue)
	{
		return Values().TryGetValue(key, out string v) ? v : defaultValue;
	}

	public static void SaveString(string key, string value)
	{
		Values()[key] = value;
		File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
	}

	public static int LoadInt(string key, int defaultValue) { return int.Parse(LoadString(key, defaultValue.ToString())); }
	public static void SaveInt(string key, int value) { SaveString(key, value.ToString()); }
	public static bool LoadBool(string key, bool defaultValue) { return bool.Parse(LoadString(key, defaultValue.ToString())); }
	public static void SaveBool(string key, bool value) { SaveString(key, value.ToString()); }
}
