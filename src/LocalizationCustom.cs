using System.Collections.Generic;

/// <summary>
/// Texts by key, in the language SaveData.SettingLanguage holds (0 Japanese, 1 English).
/// </summary>
public class LocalizationCustom {

	public enum LocalizeType {
		Normal,
	}

	static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]> {
		{ "t25", new[] { "次へ", "Next" } },
		{ "t27", new[] { "リトライ", "Retry" } },
	};

	public static string Get(string key, LocalizeType type)
	{
		string[] text = texts[key];
		int language = SaveData.SettingLanguage;
		return language >= 0 && language < text.Length ? text[language] : text[0];
	}
}
