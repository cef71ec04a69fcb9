/*
 * Drives PoolSpawner through its static calls, in a scene with a pool object and a pooled prefab
 * that carries a Probe to count Start and OnDeSpawn. Each test calls Engine.Frame itself to show
 * when those messages arrive.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// PoolSpawnerTests: reserving, spawning, despawning and clearing, in a scene with a PoolSpawner.
/// </summary>
public class PoolSpawnerTests : SceneTest
{
	private readonly GameObject m_Pool;
	private readonly GameObject m_Prefab;

	public PoolSpawnerTests()
	{
		m_Pool = MakePool();
		m_Prefab = MakePrefab( "Block" );
		m_Prefab.AddComponent<Probe>();
	}
	[Fact]
	public void AddReserveFillsTheBinAndTopsItUpToReservedCount()
	{
		m_Prefab.GetComponent<Poolable>().m_ReservedCount = 3;
		// An explicit count of 2 reserves only two inactive instances under the pool, although
		// m_ReservedCount is 3.
		PoolSpawner.AddReserve( m_Prefab, 2 );
		Assert.Equal( 2, PoolSpawner.ReservedCount );
		Assert.Equal( 2, m_Pool.transform.childCount );
		Assert.False( m_Pool.transform.GetChild( 0 ).gameObject.activeSelf );
		// Without a count, reserving tops the bin up to m_ReservedCount of 3, and a second call
		// adds nothing.
		PoolSpawner.AddReserve( m_Prefab );
		Assert.Equal( 3, PoolSpawner.ReservedCount );
		PoolSpawner.AddReserve( m_Prefab );
		Assert.Equal( 3, PoolSpawner.ReservedCount );
	}
	[Fact]
	public void SpawnReusesAPooledInstanceWithItsInitialValues()
	{
		m_Prefab.transform.localScale = new Vector3( 2f, 2f, 2f );
		PoolSpawner.AddReserve( m_Prefab, 1 );
		GameObject pooled = m_Pool.transform.GetChild( 0 ).gameObject;
		pooled.transform.localScale = new Vector3( 5f, 5f, 5f );
		Quaternion turn = new Quaternion { z = 1f };
		GameObject go = PoolSpawner.Spawn( m_Prefab, new Vector3( 1f, 2f, 3f ), turn );
		Assert.Same( pooled, go );
		Assert.True( go.activeSelf );
		Assert.Same( PoolSpawner.DefaultRoot, go.transform.parent );
		Assert.Equal( new Vector3( 1f, 2f, 3f ), go.transform.position );
		Assert.Equal( turn, go.transform.rotation );
		Assert.Equal( 2f, go.transform.localScale.x );
		// Reuse makes no new instance, so the count stays at the one reserved.
		Assert.Equal( 1, PoolSpawner.ReservedCount );
	}
	[Fact]
	public void SpawnGrowsAnEmptyBinByOneAndParentsUnlessOnANoDefaultRootLayer()
	{
		Transform parent = Make( "Parent" ).transform;
		// With an empty bin, Spawn makes one instance, counts it as reserved and parents it to the
		// given transform.
		Assert.Same( parent, PoolSpawner.Spawn( m_Prefab, parent ).transform.parent );
		Assert.Equal( 1, PoolSpawner.ReservedCount );
		// Layer 8 is in the mask 1 << 8, so the copy gets no parent, and it is added to m_Made so
		// that it is destroyed after the test.
		m_Pool.GetComponent<PoolSpawner>().NoDefaultRootLayer = 1 << 8;
		m_Prefab.layer = 8;
		GameObject loose = PoolSpawner.Spawn( m_Prefab );
		m_Made.Add( loose );
		Assert.Null( loose.transform.parent );
		Assert.Equal( 2, PoolSpawner.ReservedCount );
	}
	[Fact]
	public void AReusedInstanceGetsStartAgainOnTheNextFrame()
	{
		GameObject go = PoolSpawner.Spawn( m_Prefab );
		Probe probe = go.GetComponent<Probe>();
		Engine.Frame( 0.1f );
		Assert.Equal( 1, probe.m_Starts );
		PoolSpawner.DeSpawn( go );
		Assert.Same( go, PoolSpawner.Spawn( m_Prefab ) );
		// Respawning the pooled instance does not run Start at once; the next frame runs it a
		// second time.
		Assert.Equal( 1, probe.m_Starts );
		Engine.Frame( 0.1f );
		Assert.Equal( 2, probe.m_Starts );
	}
	[Fact]
	public void StartIsResentOncePerSpawnThatLastsToTheNextFrameAndNotToAnInactiveChild()
	{
		GameObject hidden = new GameObject( "Hidden" );
		hidden.transform.parent = m_Prefab.transform;
		hidden.SetActive( false );
		hidden.AddComponent<Probe>();
		GameObject go = PoolSpawner.Spawn( m_Prefab );
		Engine.Frame( 0.1f );
		PoolSpawner.DeSpawn( go );
		PoolSpawner.Spawn( m_Prefab );
		PoolSpawner.DeSpawn( go );
		Engine.Frame( 0.1f );
		PoolSpawner.Spawn( m_Prefab );
		PoolSpawner.DeSpawn( go );
		PoolSpawner.Spawn( m_Prefab );
		Engine.Frame( 0.1f );
		// Of the three spawns, only the first and third last until a frame; the second is
		// despawned before any frame runs, so Start is counted twice.
		Assert.Equal( 2, go.GetComponent<Probe>().m_Starts );
		GameObject child = go.transform.GetChild( 0 ).gameObject;
		// The child was inactive in the prefab, so its first Start comes only after it is
		// activated.
		child.SetActive( true );
		Engine.Frame( 0.1f );
		Assert.Equal( 1, child.GetComponent<Probe>().m_Starts );
	}
	[Fact]
	public void DeSpawnBroadcastsOnDeSpawnAndKeepsTheInstanceInactiveInThePool()
	{
		GameObject go = PoolSpawner.Spawn( m_Prefab );
		PoolSpawner.DeSpawn( go );
		PoolSpawner.DeSpawn( go );
		Assert.Equal( 1, go.GetComponent<Probe>().m_DeSpawns );
		Assert.False( go.activeSelf );
		Assert.Same( m_Pool.transform, go.transform.parent );
		Assert.Same( go, PoolSpawner.Spawn( m_Prefab ) );
	}
	[Fact]
	public void DeSpawnDestroysWhatThePoolDoesNotKeep()
	{
		GameObject plain = Make( "Plain" );
		// An object with no Poolable, one marked m_DoNotPool and a copy made by plain Instantiate
		// are all destroyed, and a destroyed object compares equal to null.
		PoolSpawner.DeSpawn( plain );
		m_Prefab.GetComponent<Poolable>().m_DoNotPool = true;
		GameObject unpooled = PoolSpawner.Spawn( m_Prefab );
		PoolSpawner.DeSpawn( unpooled );
		GameObject stranger = GameObject.Instantiate( MakePrefab( "Stranger" ) );
		PoolSpawner.DeSpawn( stranger );
		Assert.True( null == plain );
		Assert.True( null == unpooled );
		Assert.True( null == stranger );
	}
	[Fact]
	public void AnAutoDestroyInstanceDeSpawnsItselfOnceItsTimeHasPassed()
	{
		Poolable poolable = m_Prefab.GetComponent<Poolable>();
		poolable.m_AutoDestroy = true;
		poolable.m_AutoDestroyTime = 1f;
		Probe caller = Make( "Caller" ).AddComponent<Probe>();
		GameObject go = PoolSpawner.Spawn( m_Prefab );
		// After two 0.6 s frames the instance is still out; the third frame passes its 1 s
		// lifetime and sends it back to the pool.
		Engine.Frame( 0.6f );
		Engine.Frame( 0.6f );
		Assert.True( go.activeSelf );
		Engine.Frame( 0.6f );
		Assert.False( go.activeSelf );
		Assert.Same( m_Pool.transform, go.transform.parent );
		// Spawned again by a script that updates before it, it is not timed from its last life.
		caller.m_Spawn = m_Prefab;
		Engine.Frame( 0.6f );
		Assert.True( go.activeSelf );
	}
	[Fact]
	public void ClearCacheDestroysTheInstancesOfThatPriorityOnly()
	{
		// Only the Low-priority prefab's instances, spawned or reserved, are destroyed; the Block
		// reserve is left.
		GameObject low = MakePrefab( "Low" );
		low.GetComponent<Poolable>().m_Priority = Poolable.Priority.Low;
		PoolSpawner.AddReserve( m_Prefab, 1 );
		GameObject used = PoolSpawner.Spawn( low );
		PoolSpawner.AddReserve( low, 1 );
		PoolSpawner.ClearCache( Poolable.Priority.Low );
		Assert.True( null == used );
		Assert.Equal( 1, PoolSpawner.ReservedCount );
		Assert.Equal( 1, m_Pool.transform.childCount );
		Assert.Equal( "Block", m_Pool.transform.GetChild( 0 ).gameObject.name );
	}
}
