/*
 * Static helpers for the pool and scene-layer code: a layer-mask bit test, cumulative weight
 * tables for weighted picks, resizing a list to an exact count, a per-object seed, and a
 * depth-first component search that GetSceneBlockWidth uses to measure a block.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// minimum set
/// </summary>
internal class CoreUtilities
{
	public static bool LayerTest( int layer, int mask )
	{
		// Tests the layer's bit in the mask; layer 3 with mask 8 gives 8 & 8, so true.
		return ((1 << layer) & mask) != 0;
	}
    /// <summary>
    /// Returns running sums of weight/total, so weights 1, 1, 2 give 0.25, 0.5, 1.0. An empty input
    /// returns an empty list.
    /// </summary>
    public static List<float> CalculateNormalizedWeights(List<float> weights)
    {
        List<float> normalized_weight = new List<float>();
        float totalWeight = 0.0f;
        foreach (float weight in weights)
        {
            totalWeight += weight;
        }
        float total = 0.0f;
        foreach (float weight in weights)
        {
            float acc = total + weight / totalWeight;
            normalized_weight.Add(acc);
            total = acc;
        }
        return normalized_weight;
    }
    /// <summary>
    /// Validateds the list.
    /// </summary>
    /// <param name="list">List.</param>
    /// <param name="count">Count.</param>
    /// <param name="default_value">Default value.</param>
	public static void ValidateList<T>(ref List<T> list, int count, T default_value)
	{
		if(null == list)
		{
			list = new List<T>();
		}
		// Pads with the default or trims from the end, so leading entries keep their values.
		while( list.Count < count )
		{
			list.Add( default_value );
		}
		while( list.Count > count )
		{
			list.RemoveAt( list.Count - 1 );
		}
	}
	public static void ValidateList<T>(ref List<T> list, int count) where T : new()
	{
		if (null == list)
		{
			list = new List<T>();
		}
		while (list.Count < count)
		{
			list.Add(new T());
		}
		while (list.Count > count)
		{
			list.RemoveAt(list.Count - 1);
		}
	}
    public static int GetSceneLayerSeed(int level_seed, GameObject obj)
    {
        if (level_seed == 0)
        {
            // A zero level seed means unseeded; the int Range excludes 65536, so this gives 1 to
            // 65535.
            return UnityEngine.Random.Range(1, 65536);
        }
        return level_seed ^ obj.GetHashCode();
    }
	public static float GetSceneBlockWidth( GameObject obj, float min_width )
	{
		if (null == obj)
			return 0f;
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>( obj );
		Bounds bounds = new Bounds();
		foreach( Renderer r in renderers)
		{
			bounds.Encapsulate( r.bounds );
		}
		
		// Bounds starts as a zero-size box at the origin, so width is the largest world x of any
		// renderer and never below 0; renderers spanning x 2 to 8 give 8.
		float width = bounds.max.x;
		
		SceneBlock sb = obj.GetComponent<SceneBlock>();
		if( null != sb )
		{
			width = Mathf.Max( width, sb.m_MinWidth );
		}
		
		return Mathf.Max( min_width, width );
	}
	public static TType[] GetComponentsInChildren<TType>( GameObject objRoot ) where TType : Component
	{
		List<TType> list = new List<TType>();
		GetComponentsInChildren<TType>( objRoot, list );
		return list.ToArray();
	}
	public static void GetComponentsInChildren<TType>( GameObject objRoot, List<TType> list ) where TType : Component
	{
		TType t = objRoot.GetComponent<TType>();
		// The object cast makes this a plain reference check, not Unity's overloaded equality.
		if( null != (object)t )
		{
			list.Add( t );
		}
		
		Transform trans = objRoot.transform;
		int c = trans.childCount;
		// Root first, then children depth-first, inactive ones included.
		for( int i=0; i<c; i++ )
		{
			GetComponentsInChildren<TType>( trans.GetChild(i).gameObject, list );
		}
	}
}
