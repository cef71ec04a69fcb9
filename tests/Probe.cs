using UnityEngine;

/// <summary>
/// Probe: counts the Start and OnDeSpawn messages that its object gets, and spawns m_Spawn in its next Update.
/// </summary>
public class Probe : MonoBehaviour
{
	public int m_Starts;
	public int m_DeSpawns;
	public GameObject m_Spawn;

	private void Start()
	{
		m_Starts++;
	}
	private void Update()
	{
		if( null != m_Spawn )
		{
			PoolSpawner.Spawn( m_Spawn );
			m_Spawn = null;
		}
	}
	private void OnDeSpawn()
	{
		m_DeSpawns++;
	}
}
