/*
 * Checks the localised labels and the first-run language popup on scenes built by LanguageScene.
 * Each label is asserted, then I18nManager.SetLanguage is called and the same objects are asserted
 * again, so labels already shown must update their text, size and offset for the new language.
 * Prefix labels join a centre text, tags and custom texts in the order the key names. The popup
 * test runs twice around Host.Reset, so the chosen language has to outlast it.
 */
using System;
using UnityEngine;
using Xunit;

public class I18nTests : EngineTest
{
	[Fact]
	public void LabelShowsItsKeyWithSizeSpacingAndOffsetThenTheNewLanguage()
	{
		I18nUILabel l_Label = LanguageScene.BuildLabel("ITEM_SELECT_TITLE", new Vector3(5f, 100f, 0f), false);
		I18nUILabel l_Shrunk = LanguageScene.BuildLabel("ITEM_SELECT_TITLE", Vector3.zero, true);
		Assert.Equal("Choose your items", l_Label.Label.text);
		// In English the key sizes this label by scale, 1.2, and sets its spacing.
		Assert.Equal(1.2f, l_Label.transform.localScale.x);
		Assert.Equal(1f, l_Label.Label.characterSpacing);
		Assert.Equal(4f, l_Label.Label.lineSpacing);
		// Built at (5,100,0), the English offset lifts it to (5,110,0); in French it becomes
		// (-15,110,0), 20 further left.
		Assert.Equal(new Vector3(5f, 110f, 0f), l_Label.transform.localPosition);
		// With shrinkToFit on, the 1.2 size goes to maxFontSize and the scale stays 1.
		Assert.Equal(1.2f, l_Shrunk.Label.maxFontSize);
		Assert.Equal(1f, l_Shrunk.transform.localScale.x);

		I18nManager.SetLanguage("French");

		Assert.Equal("Choisissez vos objets", l_Label.Label.text);
		Assert.Equal(1f, l_Label.transform.localScale.x);
		Assert.Equal(new Vector3(-15f, 110f, 0f), l_Label.transform.localPosition);
		Assert.Equal(1f, l_Shrunk.Label.maxFontSize);
	}

	[Fact]
	public void LabelWithoutKeyShowsTheNullKeyMarkerAndLogsAnError()
	{
		// A null key still gives a label, with a marker text and a logged error, not an exception.
		I18nUILabel l_Label = LanguageScene.BuildLabel(null, Vector3.zero, false);

		Assert.Equal("I18N_NULL_KEY", l_Label.Label.text);
		Assert.Contains("Error: I18n Key not configured", Log);
	}

	[Fact]
	public void PrefixLabelAddsTheCasedTagOnlyWhenShownAndKeepsItsTextWithoutKey()
	{
		I18nUILabelPrefixSuffix l_Label = LanguageScene.BuildPrefixLabel("COIN_COUNT", "COINS");
		l_Label.m_PrefixText = "x";
		l_Label.m_SuffixText = "y";
		// The custom texts "x" and "y" do not show, because their show flags are left off; the tag
		// is joined to the text with a space.
		l_Label.Text = "5";
		Assert.Equal("5 COINS", l_Label.Label.text);

		I18nManager.SetLanguage("French");
		Assert.Equal("5 PIÈCES", l_Label.Label.text);

		// Hiding the tag takes effect only once UpdateText redraws the label.
		l_Label.m_ShowPrefix = false;
		l_Label.UpdateText();
		Assert.Equal("5", l_Label.Label.text);

		// With no key, setting Text no longer redraws, so "5" stays on the label.
		l_Label.SetI18nKey(null);
		l_Label.Text = "6";
		Assert.Equal("5", l_Label.Label.text);
	}

	[Fact]
	public void NumbersShowWithGroupSeparatorsAndReadBack()
	{
		// A null tag leaves the number as the only text.
		I18nUILabelPrefixSuffix l_Label = LanguageScene.BuildPrefixLabel("COIN_COUNT", null);

		// 12000 shows with a group separator as "12,000" and reads back as 12000.
		l_Label.IntValue = 12000;
		Assert.Equal("12,000", l_Label.Label.text);
		Assert.Equal(12000, l_Label.IntValue);

		// 1234.6 is rounded to 1235, shown as "1,235", and reads back rounded.
		l_Label.FloatValue = 1234.6f;
		Assert.Equal("1,235", l_Label.Label.text);
		Assert.Equal(1235f, l_Label.FloatValue);
	}

	/// <summary>
	/// Letters stand for the centre text C, the tags P and S and the custom texts p and s; for
	/// PrefixCentreSuffix the label reads P, p, C, s, S with no separators.
	/// </summary>
	[Theory]
	[InlineData(PrefixSuffixOrder.CentrePrefixSuffix, "CpPsS")]
	[InlineData(PrefixSuffixOrder.CentreSuffixPrefix, "CsSpP")]
	[InlineData(PrefixSuffixOrder.PrefixCentreSuffix, "PpCsS")]
	[InlineData(PrefixSuffixOrder.PrefixSuffixCentre, "PpSsC")]
	[InlineData(PrefixSuffixOrder.SuffixCentrePrefix, "SpCsP")]
	[InlineData(PrefixSuffixOrder.SuffixPrefixCentre, "SpPsC")]
	public void EachOrderingPlacesTagsAndCustomTexts(PrefixSuffixOrder a_Order, string a_Expected)
	{
		I18nUILabelPrefixSuffix l_Label = LanguageScene.BuildPrefixLabel("COIN_COUNT", null);
		l_Label.m_Text = "C";
		l_Label.m_PrefixText = "p";
		l_Label.m_SuffixText = "s";
		l_Label.m_ShowPrefixText = true;
		l_Label.m_ShowSuffixText = true;
		l_Label.SetI18nPrefixTag(new I18nTag { m_Text = "P" }, false);
		l_Label.SetI18nSuffixTag(new I18nTag { m_Text = "S" }, false);
		l_Label.SetI18nKey(new I18nKey { m_Text = "K", m_PrefixSuffixOrdering = a_Order });

		Assert.Equal(a_Expected, l_Label.Label.text);
	}

	[Fact]
	public void ChosenLanguageDismissesThePopupOnceAndHoldsOnTheNextRun()
	{
		int l_Dismissed = 0;
		Action l_Count = () => l_Dismissed++;
		LanguageSelectionPopupFirstRun.OnLanguagePopupDismissed += l_Count;
		// A fresh run shows the popup.
		LanguageSelectionPopupFirstRun l_Popup = LanguageScene.BuildPopup();
		Assert.True(l_Popup.m_LanguagePopupRoot.activeSelf);

		// Choosing a language closes the popup after one frame, destroys it (Unity's bool test on
		// a destroyed object gives false) and raises the event once.
		LanguageScene.ChooseLanguage(l_Popup, "French");
		Host.RunFrame(0.1f);
		Assert.False(l_Popup.m_LanguagePopupRoot.activeSelf);
		Assert.False(l_Popup);
		Assert.Equal(1, l_Dismissed);

		// On the second run the popup closes by itself without raising the event again, and the
		// saved language is already applied to a new label.
		Host.Reset();
		l_Popup = LanguageScene.BuildPopup();
		I18nUILabel l_Label = LanguageScene.BuildLabel("ITEM_SELECT_TITLE", Vector3.zero, false);
		Host.RunFrame(0.1f);
		// The event is static, so the handler is taken off to keep it from counting in later
		// tests.
		LanguageSelectionPopupFirstRun.OnLanguagePopupDismissed -= l_Count;

		Assert.False(l_Popup.m_LanguagePopupRoot.activeSelf);
		Assert.False(l_Popup);
		Assert.Equal(1, l_Dismissed);
		Assert.Equal("French", I18nManager.CurrentLanguage);
		Assert.Equal("Choisissez vos objets", l_Label.Label.text);
	}
}
