using UnityEngine;

/// <summary>
/// Probe: counts the Start and OnDeSpawn messages that its object gets.
/// </summary>
public class Probe : MonoBehaviour
{
	public int m_Starts;
	public int m_DeSpawns;

	private void Start()
	{
		m_Starts++;
	}
	private void OnDeSpawn()
	{
		m_DeSpawns++;
	}
}
