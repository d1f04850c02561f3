using System;
using UnityEngine;

/// <summary>
/// A chosen-item slot on the item select screen. Tapping it (OnClick) calls back with its index.
/// </summary>
public class ItemSelectIcon : MonoBehaviour
{
	public UISprite m_IconSprite;
	
	private int m_Index;
	private Action<int> m_Callback;
	private ItemSelection m_SelectedItem;
	private float m_AppearDuration;
	private float m_AppearTime;
	
	public bool IsEmpty
	{
		get { return m_SelectedItem == null; }
	}
	
	public ItemSelection SelectedItem
	{
		get { return m_SelectedItem; }
	}
	
	public void SetupCallback(int a_Index, Action<int> a_Callback)
	{
		m_Index = a_Index;
		m_Callback = a_Callback;
	}
	
	public void Initialise()
	{
		ResetIcon();
	}
	
	/// <summary>
	/// Shows the item's icon, growing to full size over a_Duration, and tells the item.
	/// </summary>
	public void SelectItem(ItemSelection a_ItemSelection, float a_Duration)
	{
		m_SelectedItem = a_ItemSelection;
		m_IconSprite.spriteName = a_ItemSelection.Item.m_Icon.name;
		m_IconSprite.gameObject.SetActive(true);
		m_AppearDuration = a_Duration;
		m_AppearTime = 0f;
		UpdateAppearance();
		a_ItemSelection.SetItemSelected();
	}
	
	public void DeselectItem()
	{
		m_SelectedItem.SetItemDeselected();
		ResetIcon();
	}
	
	public void CopyValuesFrom(ItemSelectIcon a_Other)
	{
		m_SelectedItem = a_Other.m_SelectedItem;
		m_IconSprite.spriteName = a_Other.m_IconSprite.spriteName;
		m_IconSprite.gameObject.SetActive(a_Other.m_IconSprite.gameObject.activeSelf);
		m_AppearDuration = a_Other.m_AppearDuration;
		m_AppearTime = a_Other.m_AppearTime;
		UpdateAppearance();
	}
	
	/// <summary>
	/// Empties the slot without telling the item.
	/// </summary>
	public void ResetIcon()
	{
		m_SelectedItem = null;
		m_IconSprite.spriteName = string.Empty;
		m_IconSprite.gameObject.SetActive(false);
	}
	
	void Update()
	{
		if (!IsEmpty && m_AppearTime < m_AppearDuration)
		{
			m_AppearTime += scrTimeKeeper.Instance.f_realDeltaTime;
			UpdateAppearance();
		}
	}
	
	private void UpdateAppearance()
	{
		float l_Shown = m_AppearDuration > 0f ? Mathf.Clamp01(m_AppearTime / m_AppearDuration) : 1f;
		m_IconSprite.transform.localScale = Vector3.one * l_Shown;
	}
	
	void OnClick()
	{
		if (m_Callback != null)
			m_Callback(m_Index);
	}
}
