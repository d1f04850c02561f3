/*
 * Fills the in-game item buttons from the items chosen on the selection screen and spawns items
 * when those buttons are used. Awake matches each button slot to the selection by index. The press
 * and click handlers look up the item's prefab by type and spawn a fresh copy only if the prefab
 * starts on that event, then call UseItem on the copy.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameItemDetails
{
	public GameObject m_ItemRoot;
	public UILabel m_ItemCountLabel;
	public UISprite m_ItemSprite;
	
	public void UpdateItemDetails(ItemData a_ItemData, BaseItem a_BaseItem)
	{
		// The count always shows "10", whatever the item data holds.
		m_ItemCountLabel.text = "10";
		
		// With no prefab for the type, the sprite keeps its previous name.
		if (a_BaseItem != null)
		{
			m_ItemSprite.spriteName = a_BaseItem.m_Icon.name;
		}
	}
}

public class InGameItemManager : MonoBehaviour 
{
	public bool m_ShowEmptyItemButtons;
	
	public InGameItemDetails[] m_InGameItemDetails;
	
	private ItemData[] m_SelectedItems;
	
	public BaseItem[] m_BaseItemPrefabs;
	
	public ItemType m_DefaultFirstItem;
	public ItemType m_DefaultSecondItem;
	
	void Awake()
	{
		m_SelectedItems = ItemSelectScreenManager.Items;
		
		if (m_SelectedItems != null)
		{
			for (int i = 0; i < m_InGameItemDetails.Length; ++i)
			{
				ItemData itemData = null;
				// Slots beyond the end of the selected array count as empty.
				if (i < m_SelectedItems.Length)
					itemData = m_SelectedItems[i];
				
				if (itemData != null)
				{
					m_InGameItemDetails[i].UpdateItemDetails(itemData, GetItemOfType(itemData.m_ItemType));					
				}
				else
				{
					if (!m_ShowEmptyItemButtons)
						m_InGameItemDetails[i].m_ItemRoot.SetActive(false);
				}
			}
		}
		else
		{
			// With no selection at all, every slot is hidden, whatever m_ShowEmptyItemButtons
			// says.
			for (int i = 0; i < m_InGameItemDetails.Length; ++i)
			{
				m_InGameItemDetails[i].m_ItemRoot.SetActive(false);
			}
		}
	}
	
	void Item1OnPress()
	{
		PressItem(0);
	}
	
	void Item2OnPress()
	{
		PressItem(1);
	}
	
	void PressItem(int a_ItemIndex)
	{
		// Out-of-range indexes and a missing selection are ignored.
		if (m_SelectedItems != null && a_ItemIndex >= 0 && m_SelectedItems.Length > a_ItemIndex)
		{
			PressItem(m_SelectedItems[a_ItemIndex]);
		}
	}
	
	void PressItem(ItemData a_ItemToPress)
	{
		if (a_ItemToPress != null)
		{
			Debug.Log("Pressing item [" + a_ItemToPress.m_ItemName + "]...");
			BaseItem itemToCreate = GetItemOfType(a_ItemToPress.m_ItemType);
			// Because ActivateOnClick defaults to the negation of ActivateOnPress, a given item
			// spawns on press or on click, not both.
			if (itemToCreate != null && itemToCreate.ActivateOnPress())
			{
				BaseItem clonedItem = CloneItem(itemToCreate);
				clonedItem.UseItem();			 
			}
		}
	}
	
	void Item1OnClick()
	{
		ClickItem(0);
	}
	
	void Item2OnClick()
	{
		ClickItem(1);
	}
	
	void ClickItem(int a_ItemIndex)
	{
		if (m_SelectedItems != null && a_ItemIndex >= 0 && m_SelectedItems.Length > a_ItemIndex)
		{
			ClickItem(m_SelectedItems[a_ItemIndex]);
		}
	}
	
	void ClickItem(ItemData a_ItemToClick)
	{
		if (a_ItemToClick != null)
		{
			Debug.Log("Clicking item [" + a_ItemToClick.m_ItemName + "]...");
			BaseItem itemToCreate = GetItemOfType(a_ItemToClick.m_ItemType);
			if (itemToCreate != null && itemToCreate.ActivateOnClick())
			{
				BaseItem clonedItem = CloneItem(itemToCreate);
				clonedItem.UseItem();
			}
		}
	}
	
	public BaseItem CloneItem(BaseItem a_ItemToClone)
	{
		if (a_ItemToClone != null)
		{
			// Each use spawns a new instance; UseItem is called only on copies, never on the
			// prefab.
			GameObject clonedGameObject = Instantiate(a_ItemToClone.gameObject) as GameObject;
			
			BaseItem clonedItem = clonedGameObject.GetComponent<BaseItem>();
			
			return clonedItem;
		}
		
		return null;
	}
	
	public BaseItem GetClonedItemOfType(ItemType a_Type)
	{
		BaseItem itemOfType = GetItemOfType(a_Type);
		return CloneItem(itemOfType);
	}
	
	public BaseItem GetItemOfType(ItemType a_Type)
	{
		// The first non-null prefab of the type wins; the result is null when none matches.
		foreach (BaseItem baseItem in m_BaseItemPrefabs)
		{
			if (baseItem != null && baseItem.m_ItemType == a_Type)
			{
				return baseItem;
			}
		}
		
		return null;
	}
}
