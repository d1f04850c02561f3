/*
 * Holds the current language in PlayerPrefs and loads its keys and tags lazily. SetLanguage only
 * stores the new name and raises OnLanguageChanged. The text file is read on the next GetI18nKey
 * or GetI18nTag call, and only when the stored name differs from the loaded one. Translated
 * strings get their case applied, and a missing key, missing tag or empty text is returned as
 * NULL_TAG.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The current language, kept in PlayerPrefs, and its keys and tags, read from Resources/I18n/LANGUAGE.
/// Each line of that file is "key|NAME|text|size|spacing|line spacing|x offset|y offset|case|ordering"
/// or "tag|NAME|text"; lines starting with # are comments.
/// </summary>
public static class I18nManager
{
	public static event Action OnLanguageChanged;
	/// <summary>
	/// The null check lets the event be raised with no subscribers without throwing.
	/// </summary>
	private static void OnLanguageChangedEvent() { if (OnLanguageChanged != null) { OnLanguageChanged(); } }
	
	private const string DEFAULT_LANGUAGE = "English";
	private const string LANGUAGE_PLAYER_PREFS_KEY = "I18nLanguage";
	private const string NULL_TAG = "I18N_NULL_TAG";
	
	private static string s_LoadedLanguage;
	private static Dictionary<string, I18nKey> s_Keys = new Dictionary<string, I18nKey>();
	private static Dictionary<string, I18nTag> s_Tags = new Dictionary<string, I18nTag>();
	
	public static string CurrentLanguage
	{
		// Until a language is stored, English is reported.
		get { return PlayerPrefs.GetString(LANGUAGE_PLAYER_PREFS_KEY, DEFAULT_LANGUAGE); }
	}
	
	/// <summary>
	/// Stores the language and tells every translated text.
	/// </summary>
	public static void SetLanguage(string a_Language)
	{
		PlayerPrefs.SetString(LANGUAGE_PLAYER_PREFS_KEY, a_Language);
		Debug.Log("Language set to [" + a_Language + "].");
		OnLanguageChangedEvent();
	}
	
	/// <summary>
	/// Null when the current language has no key of that name.
	/// </summary>
	public static I18nKey GetI18nKey(string a_Name)
	{
		LoadCurrentLanguage();
		I18nKey l_Key = null;
		// A null name is never passed to TryGetValue, which would throw on a null key; the result
		// is then null.
		if (a_Name != null)
			s_Keys.TryGetValue(a_Name, out l_Key);
		return l_Key;
	}
	
	/// <summary>
	/// Null when the current language has no tag of that name.
	/// </summary>
	public static I18nTag GetI18nTag(string a_Name)
	{
		LoadCurrentLanguage();
		I18nTag l_Tag = null;
		if (a_Name != null)
			s_Tags.TryGetValue(a_Name, out l_Tag);
		return l_Tag;
	}
	
	public static string GetTranslatedString(I18nKey a_Key)
	{
		if (a_Key == null)
			return NULL_TAG;
		return ApplyCase(a_Key.m_Text, a_Key.m_TextCase);
	}
	
	public static string GetTranslatedString(I18nTag a_Tag, TextCase a_TextCase)
	{
		if (a_Tag == null)
			return NULL_TAG;
		return ApplyCase(a_Tag.m_Text, a_TextCase);
	}
	
	private static string ApplyCase(string a_Text, TextCase a_TextCase)
	{
		// Empty text is treated like a missing key and returns NULL_TAG.
		if (string.IsNullOrEmpty(a_Text))
			return NULL_TAG;
		if (a_TextCase == TextCase.Upper)
			return a_Text.ToUpper();
		if (a_TextCase == TextCase.Lower)
			return a_Text.ToLower();
		return a_Text;
	}
	
	private static void LoadCurrentLanguage()
	{
		string l_Language = CurrentLanguage;
		if (l_Language == s_LoadedLanguage)
			return;
		
		s_LoadedLanguage = l_Language;
		// Fresh dictionaries drop the previous language's entries. If the file is missing, every
		// lookup returns null until the stored language changes, because s_LoadedLanguage is
		// already set.
		s_Keys = new Dictionary<string, I18nKey>();
		s_Tags = new Dictionary<string, I18nTag>();
		TextAsset l_File = Resources.Load("I18n/" + l_Language) as TextAsset;
		if (l_File == null)
		{
			Debug.LogError("No texts for language [" + l_Language + "]!");
			return;
		}
		
		foreach (string l_Line in l_File.text.Split('\n'))
		{
			// Trimming the carriage return lets files with CRLF line ends parse the same way.
			string[] l_Fields = l_Line.TrimEnd('\r').Split('|');
			// Only lines of exactly 3 or 10 fields count, so comments, blank lines and malformed
			// lines are skipped. For example, "tag|COINS|Coins" stores the tag COINS with the text
			// Coins.
			if (l_Fields[0] == "tag" && l_Fields.Length == 3)
			{
				I18nTag l_Tag = new I18nTag();
				l_Tag.m_Text = l_Fields[2];
				// A name that appears twice keeps the later line.
				s_Tags[l_Fields[1]] = l_Tag;
			}
			else if (l_Fields[0] == "key" && l_Fields.Length == 10)
			{
				I18nKey l_Key = new I18nKey();
				l_Key.m_Text = l_Fields[2];
				// The invariant culture makes "1.5" parse the same on any device locale.
				l_Key.m_CharacterSize = float.Parse(l_Fields[3], CultureInfo.InvariantCulture);
				l_Key.m_CharacterSpacing = float.Parse(l_Fields[4], CultureInfo.InvariantCulture);
				l_Key.m_LineSpacing = float.Parse(l_Fields[5], CultureInfo.InvariantCulture);
				l_Key.m_XOffset = float.Parse(l_Fields[6], CultureInfo.InvariantCulture);
				l_Key.m_YOffset = float.Parse(l_Fields[7], CultureInfo.InvariantCulture);
				l_Key.m_TextCase = (TextCase)Enum.Parse(typeof(TextCase), l_Fields[8]);
				l_Key.m_PrefixSuffixOrdering = (PrefixSuffixOrder)Enum.Parse(typeof(PrefixSuffixOrder), l_Fields[9]);
				s_Keys[l_Fields[1]] = l_Key;
			}
		}
	}
}
