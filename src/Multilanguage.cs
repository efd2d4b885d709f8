using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translated texts by key. Each language has a TextAsset Resources/text/&lt;id&gt; (id =
/// Helpers.CurrentLanguageID, e.g. "en", "de") with one "key=value" line per text, ending with a
/// line feed or a carriage return and line feed like the GUI data files; the value is everything
/// after the first '=', lines without '=' are skipped, and a later line with the same key wins. A key missing in the current
/// language comes from the default language "en"; a key missing there too is returned as it is, so
/// untranslated names (levels, for example) still show. Every registered ITranslateFormatter that
/// accepts the key and text then rewrites the text, in the order they were added.
/// </summary>
public static class Multilanguage
{
	private const string TEXT_PATH = "text/";
	private const string DEFAULT_LANGUAGE_ID = "en";
	
	private static string languageID = null;
	private static Dictionary<string, string> texts = null;
	private static Dictionary<string, string> defaultTexts = null;
	private static List<ITranslateFormatter> formatters = new List<ITranslateFormatter>();
	
	public static string Get(string key)
	{
		// The files are read again when the language changes.
		if (languageID != Helpers.CurrentLanguageID)
			Load();
		
		string text;
		if (!texts.TryGetValue(key, out text) && !defaultTexts.TryGetValue(key, out text))
			text = key;
		
		foreach (ITranslateFormatter formatter in formatters)
		{
			if (formatter.IsValidFormatter(key, text))
				text = formatter.Format(text);
		}
		return text;
	}
	
	/// <summary>
	/// The translation of the trick's descriptor in GameData; a trick without one gives its enum
	/// name.
	/// </summary>
	public static string GetTrickName(TrickType trickType)
	{
		TrickDescriptor trick = GameManager.Data.GetTrick(trickType);
		return trick != null ? Get(trick.translate) : trickType.ToString();
	}
	
	public static void AddTranslateFormatter(ITranslateFormatter formatter)
	{
		formatters.Add(formatter);
	}
	
	public static void RemoveTranslateFormatter(ITranslateFormatter formatter)
	{
		formatters.Remove(formatter);
	}
	
	private static void Load()
	{
		languageID = Helpers.CurrentLanguageID;
		defaultTexts = LoadTexts(DEFAULT_LANGUAGE_ID);
		texts = languageID == DEFAULT_LANGUAGE_ID ? defaultTexts : LoadTexts(languageID);
	}
	
	/// <summary>
	/// A language without a file gives no texts, so all of them come from the default language.
	/// </summary>
	private static Dictionary<string, string> LoadTexts(string id)
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		TextAsset dataFile = Resources.Load(TEXT_PATH + id) as TextAsset;
		if (dataFile == null)
			return result;
		
		string[] lines = dataFile.text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
		foreach (string line in lines)
		{
			int index = line.IndexOf('=');
			if (index != -1)
				result[line.Substring(0, index)] = line.Substring(index + 1);
		}
		return result;
	}
}
