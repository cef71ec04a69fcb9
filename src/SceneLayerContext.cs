/*
 * Holds a level's settings and the distance travelled so far; each Update adds m_Speed times the
 * frame's deltaTime to that distance, and Instance returns whichever context ran Awake last.
 */
using UnityEngine;

/// <summary>
/// SceneLayerContext
/// </summary>
public class SceneLayerContext : MonoBehaviour, ISceneLayerContext
{
	public static SceneLayerContext Instance
	{
		get { return instance; }
	}
	public float m_MinBlockWidth = 10f;
	public float m_LevelDistanceLength;
	public float m_LevelSpeedScale = 1f;
	public int m_LevelSeed;
	/// <summary>
	/// Distance travelled a second; the level's clock.
	/// </summary>
	public float m_Speed;
	
	private float m_GlobalDistance;
	
	private static SceneLayerContext instance;

	public float GetMinBlockWidth()
	{
		return m_MinBlockWidth;
	}
	public float GetLevelDistanceLength()
	{
		return m_LevelDistanceLength;
	}
	public float GetLevelSpeedScale()
	{
		return m_LevelSpeedScale;
	}
	public float GetGlobalDistance()
	{
		return m_GlobalDistance;
	}
	public int GetLevelSeed()
	{
		return m_LevelSeed;
	}
	private void Awake()
	{
		instance = this;
	}
	private void Update()
	{
		// At m_Speed 20 and 0.25 s frames, the distance grows by 5 a frame.
		m_GlobalDistance += m_Speed * Time.deltaTime;
	}
}
