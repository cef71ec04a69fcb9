using UnityEngine;

/// <summary>
/// ISceneLayerContext
/// </summary>
public interface ISceneLayerContext
{
	float GetMinBlockWidth();
	float GetLevelDistanceLength();
	float GetLevelSpeedScale();
	float GetGlobalDistance();
	/// <summary>
	/// Zero means an unseeded level.
	/// </summary>
	int GetLevelSeed();
}
