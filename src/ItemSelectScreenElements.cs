using UnityEngine;

// The actual data-holding part for any given item. Only holds the information about the item itself.
public class ItemData
{
	public ItemType m_ItemType;
	public string m_ItemName;
	public string m_ItemDescription;
	public int m_CoinCost;

	// Cunstructor :)
	public ItemData(ItemType itemType, string itemName, string itemDescription, int coinCost)
	{
		m_ItemType = itemType;
		m_ItemName = itemName;
		m_ItemDescription = itemDescription;
		m_CoinCost = coinCost;
	}
	
	/// <summary>
	/// The last argument is the coin cost shown on the selection card.
	/// </summary>
	private static ItemData HoneyPot		= new ItemData(ItemType.HoneyPot, "HONEY POT", "Slows units in an area.", 20);
	private static ItemData FireWall		= new ItemData(ItemType.FireWall, "FIRE WALL", "Damages units in an area over time.", 50);
	private static ItemData HailStorm		= new ItemData(ItemType.HailStorm, "HAIL STORM", "Instant damage to units in an area.", 100);
	private static ItemData SuperBless		= new ItemData(ItemType.SuperBless, "SUPER BLESS", "Temporary damage boost for all towers.", 150);
	private static ItemData SuperHaste		= new ItemData(ItemType.SuperHaste, "SUPER HASTE", "Temporary attack speed boost for all towers.", 150);
	private static ItemData PotOfGold		= new ItemData(ItemType.PotOfGold, "POT OF GOLD", "Temporary double reward for all kills.", 150);
	
	/// <summary>
	/// Unknown types log a warning and fall back to HoneyPot, so this never returns null.
	/// </summary>
	public static ItemData GetItemData(ItemType itemType)
	{
		switch (itemType)
		{
			case ItemType.HoneyPot:		return HoneyPot;
			case ItemType.FireWall:		return FireWall;
			case ItemType.HailStorm:	return HailStorm;
			case ItemType.SuperBless:	return SuperBless;
			case ItemType.SuperHaste:	return SuperHaste;
			case ItemType.PotOfGold:	return PotOfGold;
			default:
			{
				Debug.LogWarning("Unknown item type [" + itemType + "].");
				return HoneyPot;
			}
		}
	}

}

// This part handles graphical representations, as well as communication with the attached ItemData.
public class ItemSelection : MonoBehaviour
{
	// Components.
	private BaseItem m_BaseItem;
	public ItemSelectScreenManager m_Manager = null;
	
	public UILabel m_ItemNameLabel;
	public UILabel m_ItemDescriptionLabel;
	public UILabel m_CoinCostLabel;
	public UILabel m_CoinsLabel;
	public GameObject m_ItemLockedSpriteParent;
	public UIButton m_ItemPurchaseButton;
	public UISprite m_ItemIconSprite;
    public UIButton m_ItemSelectionCircle;
	public UIButton m_ChooseButton;
	public UIButton m_CancelButton;

	// Properties.
	public BaseItem Item
	{
		get { return m_BaseItem; }
	}
	/// <summary>
	/// This is looked up by m_ItemType on every access. It returns null until SetupItemSelection
	/// has supplied a BaseItem.
	/// </summary>
	public ItemData ItemDetails
	{
		get 
		{ 
			if (Item != null)
			{
				return ItemData.GetItemData(Item.m_ItemType);
			}
			else
			{
				return null;
			}
		}
	}
	
	/// <summary>
	/// Every item reads as locked unless the build has CHEATS_ENABLED.
	/// </summary>
	private bool IsLocked
	{
		get
		{
			if (jalvibexBuildHelper.HasDefine("CHEATS_ENABLED"))
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}

	// Monobehaviour stuffs.
	private void Awake()
	{
		ShowChooseCancelButton(true);
	}

	// Member functions.
	public void SetupItemSelection(BaseItem a_BaseItem)
	{
		m_BaseItem = a_BaseItem;
		SetupItemSelection();
	}
	/// <summary>
	/// m_BaseItem must already be set; ItemDetails and m_Icon are dereferenced without a null
	/// check.
	/// </summary>
	private void SetupItemSelection()
	{
		// Description and labels.		
		m_ItemNameLabel.text = ItemDetails.m_ItemName;
		m_ItemDescriptionLabel.text = ItemDetails.m_ItemDescription;
		m_CoinCostLabel.text = ItemDetails.m_CoinCost.ToString();

		// Item icon.
		m_ItemIconSprite.spriteName = m_BaseItem.m_Icon.name;
		
		Refresh();
	}

	private void ItemSelected()
	{
		// Taps on locked items do nothing.
		if (!IsLocked)
		{
			// Make the selection in the manager.
			m_Manager.ItemSelected(this);
			ShowChooseCancelButton(false);	
		}
	}
	
	private void PurchaseItem()
	{
		Debug.Log("You are now trying to purchase the item [" + ItemDetails.m_ItemName + "] for a cost of [" + ItemDetails.m_CoinCost + "]...");
	}
	
	// We were added to the special button thing! Turn the appropriate things off.
	public void SetItemSelected()
	{
		m_ItemSelectionCircle.UpdateColor(false, false);
        // The collider is turned off so the circle cannot be tapped again while the item sits in a
        // slot.
        m_ItemSelectionCircle.collider.enabled = false;
		ShowChooseCancelButton(false);
	}
	
	// We were removed from the special button thing! Turn the appropriate things back on.
	public void SetItemDeselected()
	{
		m_ItemSelectionCircle.UpdateColor(true, false);
		m_ItemSelectionCircle.collider.enabled = true;
		ShowChooseCancelButton(true);
	}
	
	// Ensure the visuals match whether we're locked or not.
	public void Refresh()
	{
		if (IsLocked)
		{
			m_ItemLockedSpriteParent.SetActive(true);
			m_ItemSelectionCircle.isEnabled = false;
			m_ItemSelectionCircle.UpdateColor(false,true);
			m_ChooseButton.isEnabled = false;
		}
		else
		{
			m_ItemLockedSpriteParent.SetActive(false);
			m_ItemSelectionCircle.isEnabled = true;
			m_ItemSelectionCircle.UpdateColor(true,true);
		}
	}
	
	// Turn on/off button stuff.
	private void ShowChooseCancelButton(bool a_ShowChoose)
	{
		// Exactly one of Choose and Cancel is active at a time.
		m_ChooseButton.gameObject.SetActive(a_ShowChoose);
		m_CancelButton.gameObject.SetActive(!a_ShowChoose);
	}

}
