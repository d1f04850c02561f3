/*
 * Builds the item select screen in code, drives it as a player would, and prints what it shows.
 * Build creates the screen inactive, fills every field the manager reads, and only then activates
 * it. Cards and the two Print methods read the grid and the slot bar after the manager has filled
 * them. Play sets the level to load, adds the shared services, builds a screen with six items and
 * two slots, taps the first card, presses Next, runs frames, and then prints the items passed on
 * to the level.
 */
using System;
using UnityEngine;

/// <summary>
/// The item select scene: the screen, its card prefab, its slots and the tower select screen behind
/// it.
/// </summary>
public static class ItemSelectScene
{
	public static ItemSelectScreenManager Build(BaseItem[] a_ItemsToShow, int a_SlotCount)
	{
		GameObject l_Screen = new GameObject("ItemSelectScreen");
		// The screen stays inactive until the end of Build, so the manager's Awake only runs at
		// SetActive(true), after every field has been set.
		l_Screen.SetActive(false);
		ItemSelectScreenManager l_Manager = l_Screen.AddComponent<ItemSelectScreenManager>();
		l_Manager.m_TowerSelectParent = new GameObject("TowerSelectScreen");
		l_Manager.m_TowerSelectParent.SetActive(false);
		l_Manager.m_ItemSelectionPrefab = BuildCardPrefab();
		l_Manager.m_ScrollingGrid = SceneBuilder.Widget<UIGrid>(l_Screen, "Grid");
		l_Manager.m_ItemsToShow = a_ItemsToShow;
		l_Manager.m_WallDescriptionItem = SceneBuilder.Child(l_Screen, "WallDescription");
		l_Manager.m_WallDescriptionItem.SetActive(false);
		// One slot per a_SlotCount, named Slot1, Slot2 and so on, each with an Icon sprite child;
		// with a count of 2 the array holds Slot1 and Slot2.
		l_Manager.m_ChosenItemIcons = new ItemSelectIcon[a_SlotCount];
		for (int i = 0; i < a_SlotCount; i++)
		{
			ItemSelectIcon l_Slot = SceneBuilder.Widget<ItemSelectIcon>(l_Screen, "Slot" + (i + 1));
			l_Slot.m_IconSprite = SceneBuilder.Widget<UISprite>(l_Slot.gameObject, "Icon");
			l_Manager.m_ChosenItemIcons[i] = l_Slot;
		}
		l_Screen.SetActive(true);
		return l_Manager;
	}

	private static ItemSelection BuildCardPrefab()
	{
		GameObject l_Card = new GameObject("ItemSelection");
		// The card is a prefab: it is kept inactive, and the manager copies it into the grid.
		l_Card.SetActive(false);
		ItemSelection l_Selection = l_Card.AddComponent<ItemSelection>();
		l_Selection.m_ItemNameLabel = SceneBuilder.Widget<UILabel>(l_Card, "Name");
		l_Selection.m_ItemDescriptionLabel = SceneBuilder.Widget<UILabel>(l_Card, "Description");
		l_Selection.m_CoinCostLabel = SceneBuilder.Widget<UILabel>(l_Card, "CoinCost");
		l_Selection.m_CoinsLabel = SceneBuilder.Widget<UILabel>(l_Card, "Coins");
		l_Selection.m_ItemLockedSpriteParent = SceneBuilder.Child(l_Card, "Locked");
		l_Selection.m_ItemLockedSpriteParent.SetActive(false);
		l_Selection.m_ItemPurchaseButton = SceneBuilder.Widget<UIButton>(l_Card, "Purchase");
		l_Selection.m_ItemIconSprite = SceneBuilder.Widget<UISprite>(l_Card, "Icon");
		l_Selection.m_ItemSelectionCircle = SceneBuilder.Widget<UIButton>(l_Card, "SelectionCircle");
		l_Selection.m_ItemSelectionCircle.gameObject.AddComponent<BoxCollider>();
		l_Selection.m_ChooseButton = SceneBuilder.Widget<UIButton>(l_Card, "Choose");
		l_Selection.m_CancelButton = SceneBuilder.Widget<UIButton>(l_Card, "Cancel");
		return l_Selection;
	}

	/// <summary>
	/// The cards in the grid, in the grid's order.
	/// </summary>
	public static ItemSelection[] Cards(ItemSelectScreenManager a_Manager)
	{
		Transform l_Grid = a_Manager.m_ScrollingGrid.transform;
		// Child 0 of the grid is not a card, so the array is one shorter than childCount and index
		// i maps to slot i - 1. With a header and six cards, childCount is 7 and the array holds
		// 6. The grid must hold at least that first child.
		ItemSelection[] l_Cards = new ItemSelection[l_Grid.childCount - 1];
		for (int i = 1; i < l_Grid.childCount; i++)
			l_Cards[i - 1] = l_Grid.GetChild(i).GetComponent<ItemSelection>();
		return l_Cards;
	}

	public static void PrintCards(ItemSelectScreenManager a_Manager)
	{
		Console.WriteLine("Grid: [" + a_Manager.m_ScrollingGrid.transform.GetChild(0).name + "] first, then the cards:");
		foreach (ItemSelection l_Card in Cards(a_Manager))
		{
			// Whichever of Cancel or Choose is active shows the card's current state; a selection
			// circle without the enabled colour is flagged.
			Console.WriteLine("  " + l_Card.m_ItemNameLabel.text + " | " + l_Card.m_ItemDescriptionLabel.text + " | " + l_Card.m_CoinCostLabel.text + " coins | icon " + l_Card.m_ItemIconSprite.spriteName
				+ (l_Card.m_ItemLockedSpriteParent.activeSelf ? " | locked" : string.Empty) + (l_Card.m_CancelButton.gameObject.activeSelf ? " | Cancel" : " | Choose")
				+ (l_Card.m_ItemSelectionCircle.showsEnabledColor ? string.Empty : " | circle disabled"));
		}
	}

	public static void PrintSlots(ItemSelectScreenManager a_Manager)
	{
		string l_Slots = string.Empty;
		foreach (ItemSelectIcon l_Slot in a_Manager.m_ChosenItemIcons)
			l_Slots += "[" + (l_Slot.IsEmpty ? "empty" : l_Slot.m_IconSprite.spriteName) + "] ";
		Console.WriteLine("Slots: " + l_Slots);
	}

	/// <summary>
	/// The screen with the six items and a two-slot bar: every card is locked, so a tap on a card
	/// and on its purchase button pick nothing; then Next with no picks into the level.
	/// </summary>
	public static void Play()
	{
		// The level that Next leads to is set before anything is built.
		LevelSelectScreenManager.m_LevelToLoad = new LevelData { m_SceneToLoad = "scLevel01", m_LevelID = 1, m_LevelName = "Green Fields" };
		SceneBuilder.AddServices();
		ItemSelectScreenManager l_Manager = Build(ItemPrefabs.Build(), 2);
		PrintCards(l_Manager);
		PrintSlots(l_Manager);
		ItemSelection[] l_Cards = Cards(l_Manager);

		Console.WriteLine("-- Tap on the locked [" + l_Cards[0].m_ItemNameLabel.text + "] card, then its purchase button:");
		// SendMessage calls the named method on every component of the card, in the order a tap
		// and then a purchase tap would come.
		l_Cards[0].gameObject.SendMessage("ItemSelected");
		l_Cards[0].gameObject.SendMessage("PurchaseItem");
		PrintSlots(l_Manager);

		Console.WriteLine("-- Next:");
		l_Manager.gameObject.SendMessage("NextOnClick");
		// At 1/30 s per frame this runs about 33 frames, so the transition that Next starts can
		// finish.
		SceneBuilder.Run(1.1f);
		// ItemSelectScreenManager.Items is static, so it still holds the picks after the screen is
		// left.
		Console.WriteLine("Items for the level: " + string.Join(", ", Array.ConvertAll(ItemSelectScreenManager.Items, i => i.m_ItemName)));
	}
}
