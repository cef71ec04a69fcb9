using UnityEngine;
using System;
using System.Collections.Generic;
using Xunit;

// The engine's scene is static, so tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// SceneTest: makes a test's objects, with an inactive holder for prefab assets, and destroys them after.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly List<GameObject> m_Made = new List<GameObject>();
	protected readonly Transform m_Assets;

	protected SceneTest()
	{
		m_Assets = Make( "Assets" ).transform;
		m_Assets.gameObject.SetActive( false );
	}
	public void Dispose()
	{
		foreach( GameObject go in m_Made )
		{
			GameObject.Destroy( go );
		}
	}
	protected GameObject Make( string name )
	{
		GameObject go = new GameObject( name );
		m_Made.Add( go );
		return go;
	}
	/// <summary>
	/// A scene's PoolSpawner, with the Default Root it makes.
	/// </summary>
	protected GameObject MakePool()
	{
		GameObject pool = Make( "Pool" );
		pool.AddComponent<PoolSpawner>();
		m_Made.Add( PoolSpawner.DefaultRoot.gameObject );
		return pool;
	}
	protected GameObject MakePrefab( string name )
	{
		GameObject prefab = new GameObject( name );
		prefab.transform.parent = m_Assets;
		prefab.AddComponent<Poolable>();
		return prefab;
	}
}
