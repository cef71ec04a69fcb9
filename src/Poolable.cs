using UnityEngine;
using System;

/// <summary>
/// Poolable
/// </summary>
public class Poolable : MonoBehaviour 
{
	/// <summary>
	/// Identifies the prefab's bin; AddReserve copies the prefab's value onto every clone.
	/// </summary>
	public Guid m_GUID = Guid.NewGuid();
	/// <summary>
	/// Number of instances AddReserve fills up to when called with count zero.
	/// </summary>
	public int m_ReservedCount = 1;
	
	public bool m_AutoDestroy;
	public float m_AutoDestroyTime = 1.0f;
	public Priority m_Priority = Priority.High;
	public bool m_DoNotPool;
	
	[HideInInspector]
	public bool m_DeSpawned;
	
	private float m_InstantiateTime;

	private void Start()
	{
		m_InstantiateTime = Time.time;
	}
	private void OnEnable()
	{
		m_InstantiateTime = Time.time;
	}
	private void Update()
	{
		if( m_AutoDestroy )
		{
			// Measured from the spawn, and again from Start, which PoolSpawner resends to reused
			// instances, so the timer restarts on each spawn.
			if ( ( Time.time - m_InstantiateTime ) > m_AutoDestroyTime )
			{
				DeSpawn();
			}
		}
	}
	public void DeSpawn()
	{
		PoolSpawner.DeSpawn( gameObject );
	}
	public enum Priority
	{
		High,
		Low
	}
}
