/*
 * Follows two picks, HAIL STORM then HONEY POT, from the item screen into a level: Next with its
 * one-second wait loads scLevel01, the choices outlast Host.Reset, and a three-slot bar shows them
 * in pick order and hides the third.
 */
using UnityEngine;
using Xunit;

public class ItemSelectToLevelTests : EngineTest
{
	[Fact]
	public void TwoItemsChosenAndNextGiveTheLevelTwoSlotsAndHideTheThird()
	{
		BaseItem[] l_Prefabs = ItemPrefabs.Build();
		ItemSelectScreenManager l_Screen = ItemSelectScene.Build(l_Prefabs, 3);
		ItemSelection[] l_Cards = ItemSelectScene.Cards(l_Screen);
		l_Screen.ItemSelected(l_Cards[2]);
		l_Screen.ItemSelected(l_Cards[0]);
		l_Screen.gameObject.SendMessage("NextOnClick");
		SceneBuilder.Run(1.1f);
		Assert.Equal("scLevel01", Application.loadedLevelName);

		Host.Reset();
		InGameItemManager l_Bar = LevelScene.BuildItemBar(ItemPrefabs.Build(), 3);

		Assert.Equal("IconHailStorm", l_Bar.m_InGameItemDetails[0].m_ItemSprite.spriteName);
		Assert.Equal("IconHoneyPot", l_Bar.m_InGameItemDetails[1].m_ItemSprite.spriteName);
		Assert.True(l_Bar.m_InGameItemDetails[1].m_ItemRoot.activeSelf);
		Assert.False(l_Bar.m_InGameItemDetails[2].m_ItemRoot.activeSelf);
	}
}
