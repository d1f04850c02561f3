/*
 * Damages creeps in a sphere repeatedly after the drop. ActivateAbility deals one tick at once and
 * starts a coroutine that deals another every tick interval until the duration ends. The coroutine
 * then deletes the object, which the DestroyItem override keeps alive past the drag.
 */
using UnityEngine;
using System.Collections;

public class DurationAOEDamageItem : AreaOfEffectItem 
{
	public float m_Duration = 5f;
	public float m_TickInterval = 1f;
	public float m_TickDamage = 1f;
	public int m_DamageType;
	
	protected override void ActivateAbility(Vector3 abilityCenter)
	{		
		DoDamageTick(m_TickDamage, m_DamageType, abilityCenter, m_AreaOfEffectSize);
		
		StartCoroutine(DamageOverTime(m_Duration, m_DamageType, m_TickInterval, m_TickDamage, abilityCenter, m_AreaOfEffectSize));
	}
	
	IEnumerator DamageOverTime(float a_Duration, int a_DamageType, float a_TickInterval, float a_TickDamage, Vector3 a_SphereCenter, float a_SphereSize)
	{
		float timeElapsed = 0;
		float lastTickTime = 0;
		
		// With duration 5, interval 1 and damage 1, a creep inside the whole time takes the
		// immediate tick plus five more, 6 damage in all.
		while (timeElapsed < a_Duration + m_TickInterval / 2.0f)
		{
			if (timeElapsed - lastTickTime >= a_TickInterval)
			{
				DoDamageTick(a_TickDamage, a_DamageType, a_SphereCenter, a_SphereSize);
				// Stepping by the interval keeps ticks on schedule after slow frames; at most one
				// fires per frame.
				lastTickTime += a_TickInterval;
			}
			
			timeElapsed += scrTimeKeeper.Instance.f_deltaTime;
		    
			yield return null;
		}
		
		DeleteItemNow();
	}
	
	void DoDamageTick(float a_Damage, int a_DamageType, Vector3 a_SphereCenter, float a_SphereSize)
	{
		// The sphere is queried anew each tick, so creeps that enter later are hit and those that
		// have left are not.
		Collider[] colliders = Physics.OverlapSphere(a_SphereCenter, a_SphereSize);
		foreach (var collider in colliders)
		{
			UnitCreep unitCreep = collider.GetComponent<UnitCreep>();
			if (unitCreep != null)
			{
				unitCreep.ApplyDamage(a_Damage, a_DamageType);
			}
		}
	}
	
	/// <summary>
	/// Clears the drag indicator. The object must outlive the drag for the coroutine, and
	/// DeleteItemNow removes it at the end, or at once when the release hit nothing.
	/// </summary>
	protected override void DestroyItem()
	{
		GameControl.gameControl.SetDragNDrop(false);
		if (!m_HitPositionValid)
			DeleteItemNow();
	}
	
	private void DeleteItemNow()
	{
		m_ItemInUse = false;
		GameObject.Destroy(gameObject);
	}
}
