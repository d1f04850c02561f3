/*
 * Sets the global resource gain multiplier for m_Duration seconds, counted with
 * f_realDeltaTimeWithPause, then restores 1 and destroys itself.
 */
using UnityEngine;

public class PotOfGoldItem : BaseItem 
{
	public float m_Duration = 30f;
	public int m_ResourceGainMultiplier = 2;
	
	private float m_TimeElapsed;

	public override void UseItem( )
	{
		base.UseItem();
		
		m_TimeElapsed = 0;
		GameControl.m_ResourceGainMultiplier = m_ResourceGainMultiplier;
	}
	
	void Update( )
	{
		if (m_ItemInUse)
		{
			m_TimeElapsed += scrTimeKeeper.Instance.f_realDeltaTimeWithPause; 
			if (m_TimeElapsed >= m_Duration)
			{
				DestroyItem();
			}
		}
	}
	
	protected override void DestroyItem( )
	{
		// This resets to 1, not to the earlier value, so with two pots active the first to expire
		// ends the boost for both.
		GameControl.m_ResourceGainMultiplier = 1;
		base.DestroyItem();
	}
}
