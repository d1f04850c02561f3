/*
 * Base for usable items: UseItem flags the item in use, and DestroyItem clears the flag and
 * destroys the object. ActivateOnClick negates ActivateOnPress, so unless it is overridden, one of
 * the two events starts an item.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour 
{
	public ItemType m_ItemType;
	public Texture m_Icon;
	public bool m_ItemInUse;
	
	public virtual void UseItem( ) 
	{
		Debug.Log("Using item of type " + m_ItemType + "...");
		m_ItemInUse = true;
	}
	
	protected virtual void DestroyItem( )
	{
		m_ItemInUse = false;
		GameObject.Destroy(gameObject);
	}
	
	public virtual bool ActivateOnPress()
	{
		return false;
	}
	
	public virtual bool ActivateOnClick()
	{
		return !ActivateOnPress();
	}
	
}
