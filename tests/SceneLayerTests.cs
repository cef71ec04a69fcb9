/*
 * Plays a level through Engine.Frame with a pool, a context and a SceneLayerDistanceBased layer.
 * It also checks SceneBlock's weight padding and its weighted pick under seeded System.Random.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// SceneLayerTests: the scrolling layer in a level's scene, and SceneBlock's choice of the next block.
/// </summary>
public class SceneLayerTests : SceneTest
{
	[Fact]
	public void TheLayerSpawnsEachBlockAheadScrollsItAndDeSpawnsItOncePassed()
	{
		GameObject pool = MakePool();
		SceneLayerContext context = Make( "Level" ).AddComponent<SceneLayerContext>();
		context.m_LevelDistanceLength = 100f;
		context.m_Speed = 10f;
		context.m_LevelSeed = 7;
		SceneLayerDistanceBased.DistanceCheckPoint point = new SceneLayerDistanceBased.DistanceCheckPoint();
		point.NormalizedDistance = 0.25f;
		point.Candidates = new List<GameObject> { MakePrefab( "Skipped" ), MakePrefab( "Block" ) };
		// A weight of 0 keeps Skipped from being picked, so only Block appears.
		point.Weights = new List<float> { 0f, 1f };
		GameObject layer = Make( "Layer" );
		// The layer is built inactive, so its checkpoints are set before Awake runs on activation.
		layer.SetActive( false );
		layer.AddComponent<SceneLayerDistanceBased>().m_DistanceCheckPoints = new List<SceneLayerDistanceBased.DistanceCheckPoint> { point, new SceneLayerDistanceBased.DistanceCheckPoint() };
		layer.SetActive( true );

		// The context is made before the layer and so updates first; after each frame the distance
		// is 0, 10, 20, 35 and 45.
		Engine.Frame( 0f );
		Engine.Frame( 1f );
		Assert.Equal( 0, layer.transform.childCount );
		Engine.Frame( 1f );
		Transform block = layer.transform.GetChild( 0 );
		Assert.Equal( "Block", block.gameObject.name );
		// The block's x equals the checkpoint distance 0.25 × 100 = 25 less the distance
		// travelled: 5 at 20, then -10 at 35.
		Assert.Equal( 5f, block.localPosition.x );
		Engine.Frame( 1.5f );
		Assert.Same( block, layer.transform.GetChild( 0 ) );
		Assert.Equal( -10f, block.localPosition.x );
		Engine.Frame( 1f );
		Assert.Equal( 0, layer.transform.childCount );
		Assert.Same( pool.transform, block.parent );
	}
	[Fact]
	public void SceneBlockPadsItsWeightsAndPicksACandidateByWeight()
	{
		GameObject a = Make( "A" );
		GameObject b = Make( "B" );
		SceneBlock block = Make( "Block" ).AddComponent<SceneBlock>();
		block.m_NextCandidates = new List<GameObject> { a, b };
		block.m_Weights = new List<float> { 1f };
		block.Validate();
		// Validate pads the short weight list with 1 so that it matches the two candidates.
		Assert.Equal( new List<float> { 1f, 1f }, block.m_Weights );
		block.m_Weights = new List<float> { 1f, 3f };
		// The first draws of these seeds are 0.2487 and 0.7711, either side of a's share of 0.25.
		Assert.Same( a, block.NextBlock( new System.Random( 1 ) ) );
		Assert.Same( b, block.NextBlock( new System.Random( 2 ) ) );
		SceneBlock last = Make( "Last" ).AddComponent<SceneBlock>();
		last.Validate();
		// With no candidates, NextBlock returns null.
		Assert.Null( last.NextBlock( new System.Random( 1 ) ) );
	}
}
