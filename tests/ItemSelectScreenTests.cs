/*
 * Drives the item select screen, built from the item prefabs with three chosen-item slots, and
 * reads the results from its cards and slots. Slots renders the slots as text, so each assertion
 * shows order and emptiness together. Cards start locked; choices fill slots left to right and
 * clicking a slot empties it and packs the rest leftwards. Next stores the choices in the static
 * ItemSelectScreenManager.Items, logs to analytics only when services are added, and loads the
 * level after about a second.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ItemSelectScreenTests : EngineTest
{
	private readonly ItemSelectScreenManager m_Screen;
	private readonly ItemSelection[] m_Cards;

	public ItemSelectScreenTests()
	{
		// Child 0 of the grid is the description, so the six cards are what follows it.
		m_Screen = ItemSelectScene.Build(ItemPrefabs.Build(), 3);
		m_Cards = ItemSelectScene.Cards(m_Screen);
	}

	private string Slots()
	{
		// Each slot is "-" when empty, else "NAME:SpriteName"; three empty slots give "-,-,-".
		return string.Join(",", Array.ConvertAll(m_Screen.m_ChosenItemIcons, s => s.IsEmpty ? "-" : s.SelectedItem.ItemDetails.m_ItemName + ":" + s.m_IconSprite.spriteName));
	}

	[Fact]
	public void OpeningShowsTheDescriptionThenOneLockedCardPerItem()
	{
		Assert.Equal("00_WallDescription", m_Screen.m_ScrollingGrid.transform.GetChild(0).name);
		Assert.Equal(6, m_Cards.Length);
		ItemSelection l_Card = m_Cards[2];
		// Card 2 is HAIL STORM at a cost of 100 coins.
		Assert.Equal("HAIL STORM|Instant damage to units in an area.|100|IconHailStorm", l_Card.m_ItemNameLabel.text + "|" + l_Card.m_ItemDescriptionLabel.text + "|" + l_Card.m_CoinCostLabel.text + "|" + l_Card.m_ItemIconSprite.spriteName);
		Assert.Equal("-,-,-", Slots());
		// Every card starts locked, with its circle and choose button disabled.
		foreach (ItemSelection l_Locked in m_Cards)
		{
			Assert.True(l_Locked.m_ItemLockedSpriteParent.activeSelf);
			Assert.False(l_Locked.m_ItemSelectionCircle.isEnabled);
			Assert.False(l_Locked.m_ChooseButton.isEnabled);
		}

		// On a locked card, selecting fills no slot and purchasing only logs the attempt.
		l_Card.gameObject.SendMessage("ItemSelected");
		l_Card.gameObject.SendMessage("PurchaseItem");
		Assert.Equal("-,-,-", Slots());
		Assert.Contains("purchase the item [HAIL STORM] for a cost of [100]", Log);
	}

	[Fact]
	public void PicksFillTheSlotsLeftToRightAndAFullBarDropsThePick()
	{
		// Cards 5, 0 and 1 are POT OF GOLD, HONEY POT and FIRE WALL, and fill slots 0, 1 and 2 in
		// that order.
		m_Screen.ItemSelected(m_Cards[5]);
		m_Screen.ItemSelected(m_Cards[0]);
		m_Screen.ItemSelected(m_Cards[1]);
		Assert.Equal("POT OF GOLD:IconPotOfGold,HONEY POT:IconHoneyPot,FIRE WALL:IconFireWall", Slots());
		// A chosen card swaps its choose button for cancel, and its circle shows the disabled
		// colour with its collider off, so it cannot be picked twice.
		Assert.True(m_Cards[5].m_CancelButton.gameObject.activeSelf);
		Assert.False(m_Cards[5].m_ChooseButton.gameObject.activeSelf);
		Assert.False(m_Cards[5].m_ItemSelectionCircle.showsEnabledColor);
		Assert.False(m_Cards[5].m_ItemSelectionCircle.collider.enabled);

		// A fourth pick with all three slots full is dropped with a warning.
		m_Screen.ItemSelected(m_Cards[2]);
		Assert.Equal("POT OF GOLD:IconPotOfGold,HONEY POT:IconHoneyPot,FIRE WALL:IconFireWall", Slots());
		Assert.Contains("Warning: No free item selections remaining!", Log);
	}

	[Fact]
	public void TappingAFilledSlotGivesTheCardBackAndPacksTheSlots()
	{
		m_Screen.ItemSelected(m_Cards[5]);
		m_Screen.ItemSelected(m_Cards[0]);
		m_Screen.ItemSelected(m_Cards[1]);
		// Emptying slot 0 moves the other two left and makes card 5 pickable again.
		m_Screen.m_ChosenItemIcons[0].gameObject.SendMessage("OnClick");
		Assert.Equal("HONEY POT:IconHoneyPot,FIRE WALL:IconFireWall,-", Slots());
		Assert.True(m_Cards[5].m_ItemSelectionCircle.showsEnabledColor);
		Assert.True(m_Cards[5].m_ItemSelectionCircle.collider.enabled);
		Assert.True(m_Cards[5].m_ChooseButton.gameObject.activeSelf);

		// The next pick goes into the first free slot, here the last.
		m_Screen.ItemSelected(m_Cards[2]);
		Assert.Equal("HONEY POT:IconHoneyPot,FIRE WALL:IconFireWall,HAIL STORM:IconHailStorm", Slots());
		m_Screen.m_ChosenItemIcons[1].gameObject.SendMessage("OnClick");
		Assert.Equal("HONEY POT:IconHoneyPot,HAIL STORM:IconHailStorm,-", Slots());
		// Clicking an already empty slot changes nothing and only logs.
		m_Screen.m_ChosenItemIcons[2].gameObject.SendMessage("OnClick");
		Assert.Equal("HONEY POT:IconHoneyPot,HAIL STORM:IconHailStorm,-", Slots());
		Assert.Contains("The item at index [2] is already empty!", Log);
	}

	[Fact]
	public void BackShowsTheTowerSelectScreenAndHidesThisOne()
	{
		// Back shows the tower select screen and hides this one.
		m_Screen.gameObject.SendMessage("BackOnClick");
		Assert.True(m_Screen.m_TowerSelectParent.activeSelf);
		Assert.False(m_Screen.gameObject.activeSelf);
	}

	[Fact]
	public void NextKeepsTheItemsLogsShowsLoadingThenAfterASecondPlaysMusicAndLoadsThroughBlank()
	{
		// Adds the scene services; without them, as in the next test, nothing reaches analytics.
		SceneBuilder.AddServices();
		m_Screen.ItemSelected(m_Cards[3]);
		m_Screen.ItemSelected(m_Cards[4]);
		// Card 3 is dropped again, so only SUPER HASTE, card 4, is kept.
		m_Screen.m_ChosenItemIcons[0].gameObject.SendMessage("OnClick");
		m_Screen.gameObject.SendMessage("NextOnClick");
		Assert.Equal("SUPER HASTE", Assert.Single(ItemSelectScreenManager.Items).m_ItemName);
		// The page view names the version, the level scene and the difficulty.
		Assert.Contains("Analytics: page view [/SiegecraftTD v1.0.6 SP scLevel01 Easy]", Log);
		Assert.Contains("Analytics: event [/SiegecraftTD v1.0.6 | Game | Click | SP Play Level scLevel01 | 1]", Log);
		Assert.True(((LoadingScreen)Object.FindObjectOfType(typeof(LoadingScreen))).m_ScreenRoot.activeSelf);
		// After 0.9 seconds nothing has loaded yet.
		SceneBuilder.Run(0.9f);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		// At 1.1 seconds in all, the music plays and scBlank loads before scLevel01.
		SceneBuilder.Run(0.2f);
		Assert.True(scrAudioSequencer.Instance.GetComponent<AudioSource>().isPlaying);
		Assert.EndsWith("Loading level [scBlank].\nLoading level [scLevel01].\n", Log.Replace("\r", string.Empty));
	}

	[Fact]
	public void NextWithNoPicksAndNoServicesStillLoadsTheLevel()
	{
		// Next also works with every slot empty.
		m_Screen.gameObject.SendMessage("NextOnClick");
		SceneBuilder.Run(1.1f);
		// With no picks, Items becomes an empty array rather than null.
		Assert.Empty(ItemSelectScreenManager.Items);
		Assert.DoesNotContain("Analytics", Log);
		Assert.Equal("scLevel01", Application.loadedLevelName);
	}

	[Fact]
	public void ASavedGameGivesItsItemsInOrder()
	{
		// A save's item types become Items in the order saved.
		m_Screen.PopulateSelectedItemsFromSaveGame(new SiegecraftTDGameSave { m_SelectedItemsForLevel = new ItemType[] { ItemType.PotOfGold, ItemType.FireWall } });
		Assert.Equal(new ItemType[] { ItemType.PotOfGold, ItemType.FireWall }, Array.ConvertAll(ItemSelectScreenManager.Items, i => i.m_ItemType));
	}
}
