using UnityEngine;

/// <summary>
/// A creep walking forward (+z). At 0 health it dies once: its reward, times the resource gain
/// multiplier, goes to GameControl and the object is destroyed.
/// </summary>
public class UnitCreep : MonoBehaviour
{
	public float m_Health = 10f;
	public float m_Speed = 1f;
	public int m_Reward = 10;
	
	private Slow m_Slow;
	private float m_SlowEndTime;
	private bool m_Dead;
	
	/// <summary>
	/// The speed with the slow, while one lasts.
	/// </summary>
	public float CurrentSpeed
	{
		get
		{
			if (m_Slow != null && Time.time < m_SlowEndTime)
				return m_Speed * (1f - m_Slow.slowFactor);
			return m_Speed;
		}
	}
	
	public void ApplyDamage(float a_Damage, int a_DamageType)
	{
		if (m_Dead)
			return;
		
		m_Health -= a_Damage;
		if (m_Health <= 0f)
		{
			m_Health = 0f;
			m_Dead = true;
			GameControl.gameControl.m_Resources += m_Reward * GameControl.m_ResourceGainMultiplier;
			Debug.Log("Creep [" + name + "] killed, resources now [" + GameControl.gameControl.m_Resources + "].");
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Each application lasts a_Slow.duration from now.
	/// </summary>
	public void ApplySlow(Slow a_Slow)
	{
		m_Slow = a_Slow;
		m_SlowEndTime = Time.time + a_Slow.duration;
	}
	
	void Update()
	{
		transform.position = transform.position + new Vector3(0, 0, 1) * (CurrentSpeed * scrTimeKeeper.Instance.f_deltaTime);
	}
}
