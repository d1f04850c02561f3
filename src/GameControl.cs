using UnityEngine;

/// <summary>
/// Keeps the player's resources and the drag-and-drop state of an item being placed.
/// </summary>
public class GameControl : MonoBehaviour
{
	public static GameControl gameControl;
	
	/// <summary>
	/// A killed creep pays its reward times this.
	/// </summary>
	public static int m_ResourceGainMultiplier = 1;
	
	public int m_Resources;
	public GameObject m_DragNDropIndicator;
	public bool m_DragNDrop;
	
	void Awake()
	{
		gameControl = this;
	}
	
	/// <summary>
	/// Puts the indicator on the dragged item, as wide as the area it affects, and turns
	/// drag-and-drop on.
	/// </summary>
	public static void DragNDropIndicator(Transform a_Item, float a_Size)
	{
		Transform l_Indicator = gameControl.m_DragNDropIndicator.transform;
		l_Indicator.parent = a_Item;
		l_Indicator.localPosition = Vector3.zero;
		l_Indicator.localScale = Vector3.one * (a_Size * 2f);
		gameControl.m_DragNDropIndicator.SetActive(true);
		gameControl.SetDragNDrop(true);
	}
	
	/// <summary>
	/// Turning it off hides the indicator and takes it back from the item, which is about to go.
	/// </summary>
	public void SetDragNDrop(bool a_DragNDrop)
	{
		m_DragNDrop = a_DragNDrop;
		if (!a_DragNDrop)
		{
			m_DragNDropIndicator.SetActive(false);
			m_DragNDropIndicator.transform.parent = transform;
		}
	}
}
