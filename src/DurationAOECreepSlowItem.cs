/*
 * Slows creeps in a sphere for a time after the drop. ActivateAbility builds one Slow, applies it
 * at once, and starts a coroutine that reapplies it every tick interval until the duration ends.
 * The coroutine then deletes the object, which the DestroyItem override keeps alive past the drag.
 */
using UnityEngine;
using System.Collections;

public class DurationAOECreepSlowItem : AreaOfEffectItem 
{
	public float m_Duration = 5f;
	public float m_TickInterval = 1f;
	public float m_SlowAmount = 0.5f;

	private Slow m_Slow;
	
	protected override void ActivateAbility(Vector3 abilityCenter)
	{
		m_Slow = new Slow();
		// Each application lasts two tick intervals, e.g. 2 s for a 1 s interval.
		m_Slow.duration = m_TickInterval * 2.0f;
		m_Slow.slowFactor = Mathf.Clamp01(m_SlowAmount);
		
		DoSlowTick(m_Slow, abilityCenter, m_AreaOfEffectSize);
		
		StartCoroutine(SlowOverTime(m_Duration, m_TickInterval, m_Slow, abilityCenter, m_AreaOfEffectSize));
	}
	
	IEnumerator SlowOverTime(float a_Duration, float a_TickInterval, Slow a_Slow, Vector3 a_SphereCenter, float a_SphereSize)
	{
		float timeElapsed = 0;
		float lastTickTime = 0;
		
		// The half-interval margin lets the last tick land: duration 5 and interval 1 give ticks
		// near 1, 2, 3, 4 and 5 s, plus the immediate one, six in all.
		while (timeElapsed < a_Duration + a_TickInterval / 2.0f)
		{
			if (timeElapsed - lastTickTime >= a_TickInterval)
			{
				DoSlowTick(a_Slow, a_SphereCenter, a_SphereSize);
				// Advancing by the interval instead of jumping to the current time keeps a late
				// frame from shifting later ticks. At most one tick fires per frame.
				lastTickTime += a_TickInterval;
			}
			
			timeElapsed += scrTimeKeeper.Instance.f_deltaTime;
		    
			yield return null;
		}
		
		DeleteItemNow();
	}
	
	void DoSlowTick(Slow a_Slow, Vector3 a_SphereCenter, float a_SphereSize)
	{
		Collider[] colliders = Physics.OverlapSphere(a_SphereCenter, a_SphereSize);
		foreach (var collider in colliders)
		{
			UnitCreep unitCreep = collider.GetComponent<UnitCreep>();
			if (unitCreep != null)
			{
				unitCreep.ApplySlow(a_Slow);
			}
		}
	}
	
	/// <summary>
	/// Clears the drag indicator. The object must outlive the drag for the coroutine, and
	/// DeleteItemNow removes it once the effect ends, or at once when the release hit nothing.
	/// </summary>
	protected override void DestroyItem( )
	{
		GameControl.gameControl.SetDragNDrop( false );
		if (!m_HitPositionValid)
			DeleteItemNow();
	}
	
	private void DeleteItemNow( )
	{
		m_ItemInUse = false;
		GameObject.Destroy(gameObject);
	}
}
