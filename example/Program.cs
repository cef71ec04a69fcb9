using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Program: plays the Unity engine's part, building a level's scene and running it frame by frame.
/// Usage: dotnet run --project example -- [SEED]
/// </summary>
public class Program
{
	public static void Main( string[] args )
	{
		new GameObject( "Pool" ).AddComponent<PoolSpawner>();
		
		SceneLayerContext context = new GameObject( "Level" ).AddComponent<SceneLayerContext>();
		context.m_LevelSeed = args.Length > 0 ? int.Parse( args[0] ) : 0;
		context.m_LevelDistanceLength = 200f;
		context.m_Speed = 20f;
		context.m_MinBlockWidth = 10f;
		
		// Prefab assets are kept out of the running scene under an inactive holder.
		Transform assets = new GameObject( "Assets" ).transform;
		assets.gameObject.SetActive( false );
		List<GameObject> prefabs = new List<GameObject> { CreateBlock( "Hill", 12f, assets ), CreateBlock( "Tree", 14f, assets ), CreateBlock( "House", 16f, assets ) };
		
		// Built inactive so that Awake sees the fields, as when Unity loads a saved scene.
		GameObject layer = new GameObject( "Layer" );
		layer.SetActive( false );
		SceneLayerDistanceBased scroll = layer.AddComponent<SceneLayerDistanceBased>();
		scroll.m_DistanceCheckPoints = new List<SceneLayerDistanceBased.DistanceCheckPoint>();
		for( int i = 0; i < 10; i++ )
		{
			SceneLayerDistanceBased.DistanceCheckPoint p = new SceneLayerDistanceBased.DistanceCheckPoint();
			p.NormalizedDistance = i * 0.1f;
			p.Candidates = prefabs;
			p.Weights = new List<float> { 3f, 2f, 1f };
			scroll.m_DistanceCheckPoints.Add( p );
		}
		layer.SetActive( true );
		
		foreach( GameObject prefab in prefabs )
		{
			PoolSpawner.AddReserve( prefab );
		}
		
		while( context.GetGlobalDistance() < context.m_LevelDistanceLength )
		{
			Engine.Frame( 0.25f );
			IEnumerable<string> blocks = Enumerable.Range( 0, layer.transform.childCount )
				.Select( i => layer.transform.GetChild( i ) )
				.Select( t => t.gameObject.name + " " + t.localPosition.x.ToString( "0.0" ) );
			Console.WriteLine( "distance " + context.GetGlobalDistance().ToString( "0.0" ) + ": " + string.Join( ", ", blocks ) );
		}
		Console.WriteLine( "ReservedCount " + PoolSpawner.ReservedCount );
	}
	private static GameObject CreateBlock( string name, float width, Transform assets )
	{
		GameObject block = new GameObject( name );
		block.transform.parent = assets;
		block.AddComponent<Poolable>();
		block.AddComponent<SceneBlock>();
		GameObject art = new GameObject( "Art" );
		art.transform.parent = block.transform;
		art.AddComponent<Renderer>().bounds = new Bounds( new Vector3( width / 2f, 0f ), new Vector3( width, 1f ) );
		return block;
	}
}
