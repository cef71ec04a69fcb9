/*
 * Checks the CoreUtilities helpers on bare objects with no frames run: weight normalization, list
 * validation, the layer-bit test, per-layer seeds and block width.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// CoreUtilitiesTests: the rules that the pool and the layer rest on.
/// </summary>
public class CoreUtilitiesTests : SceneTest
{
	[Fact]
	public void NormalizedWeightsAreRunningFractionsOfTheTotal()
	{
		// Weights 1 and 3 total 4, so the running sums 1 and 4 become 0.25 and 1.
		Assert.Equal( new List<float> { 0.25f, 1f }, CoreUtilities.CalculateNormalizedWeights( new List<float> { 1f, 3f } ) );
	}
	[Fact]
	public void ValidateListCreatesPadsAndTruncates()
	{
		List<float> values = null;
		// A null list is created and filled with the default value up to the asked length.
		CoreUtilities.ValidateList( ref values, 2, 1f );
		Assert.Equal( new List<float> { 1f, 1f }, values );
		values = new List<float> { 5f, 6f, 7f };
		CoreUtilities.ValidateList( ref values, 1, 1f );
		Assert.Equal( new List<float> { 5f }, values );
		List<List<int>> lists = new List<List<int>> { new List<int>(), new List<int>() };
		CoreUtilities.ValidateList( ref lists, 4 );
		Assert.Equal( 4, lists.Count );
		// Padding adds a separate new list for each slot, not one shared instance.
		Assert.NotSame( lists[2], lists[3] );
		CoreUtilities.ValidateList( ref lists, 1 );
		Assert.Single( lists );
	}
	[Fact]
	public void LayerTestReadsTheLayersBitInTheMask()
	{
		// Layer 3 is bit 1 << 3, which is 0b1000; the bit for layer 2 is not set.
		Assert.True( CoreUtilities.LayerTest( 3, 0b1000 ) );
		Assert.False( CoreUtilities.LayerTest( 2, 0b1000 ) );
	}
	[Fact]
	public void SceneLayerSeedIsTheLayersOwnAndRandomForAnUnseededLevel()
	{
		GameObject layer = Make( "Layer" );
		Assert.Equal( CoreUtilities.GetSceneLayerSeed( 7, layer ), CoreUtilities.GetSceneLayerSeed( 7, layer ) );
		Assert.NotEqual( CoreUtilities.GetSceneLayerSeed( 7, layer ), CoreUtilities.GetSceneLayerSeed( 7, Make( "Other" ) ) );
		// Level seed 0 asks for a random seed, which is expected to fall within 1 to 65535.
		Assert.InRange( CoreUtilities.GetSceneLayerSeed( 0, layer ), 1, 65535 );
	}
	[Fact]
	public void SceneBlockWidthIsTheWidestOfBoundsMinWidthAndTheMinimum()
	{
		GameObject block = Make( "Block" );
		GameObject art = new GameObject( "Art" );
		art.transform.parent = block.transform;
		art.AddComponent<Renderer>().bounds = new Bounds( new Vector3( 6f, 0f ), new Vector3( 12f, 1f ) );
		// The renderer spans x 0 to 12, so its width of 12 beats the minimum of 5, while a minimum
		// of 20 wins over it.
		Assert.Equal( 12f, CoreUtilities.GetSceneBlockWidth( block, 5f ) );
		Assert.Equal( 20f, CoreUtilities.GetSceneBlockWidth( block, 20f ) );
		block.AddComponent<SceneBlock>().m_MinWidth = 15f;
		Assert.Equal( 15f, CoreUtilities.GetSceneBlockWidth( block, 5f ) );
		Assert.Equal( 0f, CoreUtilities.GetSceneBlockWidth( null, 5f ) );
	}
}
