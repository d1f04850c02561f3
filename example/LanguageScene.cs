using System;
using UnityEngine;

/// <summary>
/// The first-run language popup and two translated labels: a title, and a coin count with a
/// prefix tag.
/// </summary>
public static class LanguageScene
{
	/// <summary>
	/// The popup and its root; its Awake shows the root on a first run, or else removes the popup.
	/// </summary>
	public static LanguageSelectionPopupFirstRun BuildPopup()
	{
		GameObject l_Object = new GameObject("LanguagePopup");
		l_Object.SetActive(false);
		LanguageSelectionPopupFirstRun l_Popup = l_Object.AddComponent<LanguageSelectionPopupFirstRun>();
		l_Popup.m_LanguagePopupRoot = SceneBuilder.Child(l_Object, "Root");
		l_Object.SetActive(true);
		return l_Popup;
	}

	/// <summary>
	/// A language button's tap: the language changes, then the popup is told.
	/// </summary>
	public static void ChooseLanguage(LanguageSelectionPopupFirstRun a_Popup, string a_Language)
	{
		I18nManager.SetLanguage(a_Language);
		a_Popup.gameObject.SendMessage("LanguageSelected");
	}

	public static I18nUILabel BuildLabel(string a_KeyName, Vector3 a_Position, bool a_ShrinkToFit)
	{
		GameObject l_Object = new GameObject("Label");
		l_Object.SetActive(false);
		l_Object.transform.localPosition = a_Position;
		l_Object.AddComponent<UILabel>().shrinkToFit = a_ShrinkToFit;
		I18nUILabel l_Label = l_Object.AddComponent<I18nUILabel>();
		l_Label.m_I18nKeyName = a_KeyName;
		l_Object.SetActive(true);
		return l_Label;
	}

	public static I18nUILabelPrefixSuffix BuildPrefixLabel(string a_KeyName, string a_PrefixTagName)
	{
		GameObject l_Object = new GameObject("PrefixLabel");
		l_Object.SetActive(false);
		l_Object.AddComponent<UILabel>();
		I18nUILabelPrefixSuffix l_Label = l_Object.AddComponent<I18nUILabelPrefixSuffix>();
		l_Label.m_I18nKeyName = a_KeyName;
		l_Label.m_PrefixTagName = a_PrefixTagName;
		l_Object.SetActive(true);
		return l_Label;
	}

	private static void PrintLabels(I18nUILabel a_Title, I18nUILabelPrefixSuffix a_Coins)
	{
		Vector3 l_Position = a_Title.transform.localPosition;
		Console.WriteLine("Title: [" + a_Title.GetText() + "] at (" + l_Position.x + ", " + l_Position.y + "), size " + a_Title.GetCharacterSize());
		Console.WriteLine("Coins: [" + a_Coins.GetText() + "]");
	}

	/// <summary>
	/// The popup and the two labels at the start of a play; on a first run, French is chosen.
	/// </summary>
	public static void Play()
	{
		LanguageSelectionPopupFirstRun l_Popup = BuildPopup();
		I18nUILabel l_Title = BuildLabel("ITEM_SELECT_TITLE", new Vector3(0f, 100f, 0f), false);
		I18nUILabelPrefixSuffix l_Coins = BuildPrefixLabel("COIN_COUNT", "COINS");
		l_Coins.IntValue = 12000;
		if (!l_Popup.m_LanguagePopupRoot.activeSelf)
		{
			Console.WriteLine("Popup skipped: a language was chosen on an earlier run, [" + I18nManager.CurrentLanguage + "] is in force.");
			PrintLabels(l_Title, l_Coins);
			return;
		}

		Console.WriteLine("Popup shows: first run, language [" + I18nManager.CurrentLanguage + "].");
		PrintLabels(l_Title, l_Coins);
		Console.WriteLine("-- Choose French:");
		ChooseLanguage(l_Popup, "French");
		SceneBuilder.Run(0.1f);
		Console.WriteLine("Popup " + (l_Popup ? "still there" : "removed") + ", root shown: " + l_Popup.m_LanguagePopupRoot.activeSelf + ".");
		PrintLabels(l_Title, l_Coins);
	}
}
