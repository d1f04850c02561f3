using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one ItemSelection per entry in m_ItemsToShow and fills the chosen-item slots left to
/// right. The picks reach the level through the static Items.
/// </summary>
public class ItemSelectScreenManager : MonoBehaviour
{
	/// <summary>
	/// This is static so it outlives the scene load started in NextOnClick. It is set either from
	/// the chosen slots or from a save game.
	/// </summary>
	public static ItemData[] Items = null;
	public GameObject m_TowerSelectParent;
	public ItemSelection m_ItemSelectionPrefab;
	public UIGrid m_ScrollingGrid;
	public BaseItem[] m_ItemsToShow;
	public GameObject m_WallDescriptionItem;
	public ItemSelectIcon[] m_ChosenItemIcons;

	private List<ItemSelection> m_ItemSelections = new List<ItemSelection>();
	
	public float m_ItemSelectionDuration = 2.0f;
	public float m_ItemDeselectionDuration = 1.0f;
	public float m_ItemSelectionChangeDuration = 1.0f;
	
	private void Awake()
	{
		// Extra step to make sure desc. item is always the first item.
		m_WallDescriptionItem.SetActive(true);
		// The prefix makes this name sort ahead of the item entries, so the description stays
		// first when the grid orders its children by name.
		m_WallDescriptionItem.name = "00_" + m_WallDescriptionItem.name;
		m_WallDescriptionItem.transform.parent = m_ScrollingGrid.transform;
		
		// Create the various towers' item selections.
		foreach (BaseItem item in m_ItemsToShow)
		{
			ItemSelection itemSelectionInstance = GetItemSelectionInstance();
			m_ItemSelections.Add(itemSelectionInstance);
			itemSelectionInstance.SetupItemSelection(item);
		}

		// Setup the optional items.
		for (int i = 0; i < m_ChosenItemIcons.Length; i++)
		{
			// Each slot gets its own index, so ItemDeselected knows which slot was pressed.
			m_ChosenItemIcons[i].SetupCallback(i, ItemDeselected);
			m_ChosenItemIcons[i].Initialise();
		}
	}

	private ItemSelection GetItemSelectionInstance()
	{
		// Actually put the prefab in the grid.
		GameObject itemSelectionInstanceGameObject = Instantiate(m_ItemSelectionPrefab.gameObject) as GameObject;
		itemSelectionInstanceGameObject.transform.parent = m_ScrollingGrid.transform;
		// Reparenting keeps the world scale, so the local scale is reset to match the grid.
		itemSelectionInstanceGameObject.transform.localScale = Vector3.one;
		
		// Give the prefab a reference to us through the selection components.
		ItemSelection itemSelection = itemSelectionInstanceGameObject.GetComponent<ItemSelection>();
		itemSelection.m_Manager = this;

		return itemSelection;
	}

	/// <summary>
	/// Slots are kept packed from index 0 (ItemDeselected shifts them down), so the first empty
	/// slot is the next free one. When every slot is full, the pick is dropped with only a warning.
	/// </summary>
	public void ItemSelected(ItemSelection item)
	{
		// See if we can readily find a place for the item.
		for (int i = 0; i < m_ChosenItemIcons.Length; i++)
		{
			if (m_ChosenItemIcons[i].IsEmpty)
			{
				ItemSelected(item, i);
				return;
			}
		}
		
		// If we got here, no space remains!
		Debug.LogWarning("No free item selections remaining!");
	}
	/// <summary>
	/// a_ChosenIndex must lie within m_ChosenItemIcons. Whether that slot is empty is not checked
	/// here.
	/// </summary>
	public void ItemSelected(ItemSelection a_ItemSelection, int a_ChosenIndex)
	{
		m_ChosenItemIcons[a_ChosenIndex].SelectItem(a_ItemSelection, 0.75f);
	}

	// Callback arrives from the optional buttons being pressed.
	private void ItemDeselected(int chosenIndex)
	{
		if (!m_ChosenItemIcons[chosenIndex].IsEmpty)
		{
			m_ChosenItemIcons[chosenIndex].DeselectItem();

			// Propogate the rest of the given items down the chain if possible.
			for (int i = chosenIndex + 1; i < m_ChosenItemIcons.Length; i++)
			{
				if (!m_ChosenItemIcons[i].IsEmpty)
				{
					m_ChosenItemIcons[i - 1].CopyValuesFrom(m_ChosenItemIcons[i]);
					// Resetting the source leaves it empty, ready to take the next slot's item on
					// the following pass.
					m_ChosenItemIcons[i].ResetIcon();
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			Debug.Log("The item at index [" + chosenIndex + "] is already empty! The button should have been disabled...");
		}
	}

	private void BackOnClick()
	{
		m_TowerSelectParent.SetActive(true);
		gameObject.SetActive(false);
	}

	private void NextOnClick()
	{
		// Record the items which were selected to be this level's available items.
		List<ItemData> chosenItems = new List<ItemData>();
		string chosenItemsString = string.Empty;
		// Only filled slots are kept, in slot order. With no picks, Items becomes an empty array,
		// not null.
		for (int i = 0; i < m_ChosenItemIcons.Length; i++)
		{
			if (!m_ChosenItemIcons[i].IsEmpty)
			{
				chosenItems.Add(m_ChosenItemIcons[i].SelectedItem.ItemDetails);
				chosenItemsString += m_ChosenItemIcons[i].SelectedItem.ItemDetails.m_ItemName + ", ";
			}
		}
		Items = chosenItems.ToArray();

        // LevelSelectScreenManager.m_LevelToLoad must be set before this point; it is dereferenced
        // below without a check.
        if (Google.analytics)
        {
            Debug.LogWarning("!!123!! Hitting google analytics! Level Start for Scene [" + LevelSelectScreenManager.m_LevelToLoad.m_SceneToLoad+ "]."+ (LevelSelectScreenManager.m_IsLevelHard ? " Hard" : " Easy"));
            Google.analytics.logPageView("/SiegecraftTD v1.0.6 SP " + LevelSelectScreenManager.m_LevelToLoad.m_SceneToLoad + (LevelSelectScreenManager.m_IsLevelHard ? " Hard" : " Easy"));
            Google.analytics.logEvent("/SiegecraftTD v1.0.6", "Game", "Click", "SP Play Level " + LevelSelectScreenManager.m_LevelToLoad.m_SceneToLoad, LevelSelectScreenManager.m_LevelToLoad.m_LevelID);
        }

        // Load the selected level.
        Debug.Log("You have pressed next! Selected items = [" + chosenItemsString + "], going to load level [" + LevelSelectScreenManager.m_LevelToLoad.LevelName + "] in scene [" + LevelSelectScreenManager.m_LevelToLoad.m_SceneToLoad + "]...");
        LoadingScreen.ShowGenericLoadingScreen();

        JALVIBEXApplication.LoadLevelThroughBlankDelayed(LevelSelectScreenManager.m_LevelToLoad.m_SceneToLoad, 1.0f, AboutToLoadIntoBlank);
    }
    private void AboutToLoadIntoBlank()
    {
        // No audio sequencer may exist at this point, so the music is only started when one does.
        if (scrAudioSequencer.Instance != null)
        {
            scrAudioSequencer.Instance.PlayLevelMusic();
        }
    }

	// This function just populates the items the manager might process through to the level. It does not actually show the items on screen, or anything.
	public void PopulateSelectedItemsFromSaveGame(SiegecraftTDGameSave a_SavedGame)
	{
		// Do the loading.
		List<ItemData> items = new List<ItemData>();
		// Saved order is kept. GetItemData maps unknown types to HoneyPot, with a warning.
		for (int i = 0; i < a_SavedGame.m_SelectedItemsForLevel.Length; i++)
		{
			ItemType itemType = a_SavedGame.m_SelectedItemsForLevel[i];
			ItemData savedItem = ItemData.GetItemData(itemType);
			if (savedItem != null)
			{
				items.Add(savedItem);
			}
		}
		
		Debug.Log("Loaded up [" + items.Count + "] items from saved game!");

		Items = items.ToArray();
	}
}
