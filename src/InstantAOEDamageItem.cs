/*
 * Deals one hit of damage to each UnitCreep whose collider lies within m_AreaOfEffectSize of the
 * drop point; the base DestroyItem then removes the object.
 */
using UnityEngine;

public class InstantAOEDamageItem : AreaOfEffectItem 
{
	public float m_DamageToDeal = 1f;
	public int m_DamageType;

	protected override void ActivateAbility(Vector3 abilityCenter)
	{
		Collider[] colliders = Physics.OverlapSphere(abilityCenter, m_AreaOfEffectSize);        

		foreach (var collider in colliders)
		{
			UnitCreep unitCreep = collider.GetComponent<UnitCreep>();
			if (unitCreep != null)
			{
				unitCreep.ApplyDamage(m_DamageToDeal, m_DamageType);
			}
		}
	}
}
