/*
 * Keeps pools of inactive prefab copies keyed by the Guid on each prefab's Poolable, through one
 * scene instance that Awake registers as the static manager and OnDestroy clears. AddReserve makes
 * copies under the manager and records their local state; Spawn hands out a copy still under the
 * manager after restoring that state, and DeSpawn deactivates it and reparents it back, so being
 * the manager's child marks a copy as free. Update resends Start to reused copies. Spawn and
 * AddReserve dereference the manager, so they need it to exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// PoolSpawner
/// </summary>
public class PoolSpawner : MonoBehaviour
{
    /// <summary>
    /// Bin
    /// </summary>
	private class Bin
	{
        public List<GameObject> instances;
    }
    /// <summary>
    /// GuidComparer
    /// </summary>
	private class GuidComparer : IEqualityComparer<Guid>
	{
		public bool Equals(Guid x, Guid y)
        {
            return x == y;
        }
		public int GetHashCode(Guid obj)
		{
			return obj.GetHashCode();
		}
    }
	public static Transform DefaultRoot
	{
		get { return manager.default_root; }
	}
	public static int ReservedCount
	{
		get { return manager.reservedCount; }
	}
	/// <summary>
	/// Child levels below the root whose initial state is recorded and restored; 0 means the root
	/// only.
	/// </summary>
	public int MaxResetDepth;
	public LayerMask NoDefaultRootLayer;
	
	private Dictionary<Guid, Bin> pool = new Dictionary<Guid,Bin>(new GuidComparer());
	/// <summary>
	/// Reused instances waiting for Update to resend Start.
	/// </summary>
	private Queue<GameObject> queue = new Queue<GameObject>();
	private Queue<GameObject> queueTmp = new Queue<GameObject>();
	/// <summary>
	/// Objects active themselves but inactive through a parent, retried next frame.
	/// </summary>
	private Queue<GameObject> queueDelay = new Queue<GameObject>();
	private Transform default_root;
	private int reservedCount;
	
	private static PoolSpawner manager;

	private void OnDestroy()
	{
		pool = new Dictionary<Guid,Bin>();
		queue = new Queue<GameObject>();
		queueDelay = new Queue<GameObject>();

		manager = null;
		
		default_root = null;
	    reservedCount = 0;
		

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public static GameObject Spawn( GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null )
	{
		// With no parent given, spawns go under the default root unless the prefab's layer is in
		// NoDefaultRootLayer.
		if (parent == null && !CoreUtilities.LayerTest(prefab.layer, manager.NoDefaultRootLayer))
		{
			parent = manager.default_root;
		}

		Poolable poolable = prefab.GetComponent<Poolable>();
		if( null == poolable )
		{
			Debug.LogWarning("GameObject need to have Poolable component:" + prefab.name );
            return GameObject.Instantiate(prefab, position, rotation, parent);
		}
		
		if( poolable.m_DoNotPool )
		{
			GameObject go = GameObject.Instantiate( prefab );
			go.transform.parent = parent;
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
		
		int reserve_count = 2;	//最多只能 reserve 兩次
		// Each failed pass reserves one more copy under the manager, so the second pass finds it
		// unless it has been reparented; only then does the loop fall through.
		while( reserve_count-- > 0 )
		{
			if (manager.pool.ContainsKey( poolable.m_GUID ))
			{
                Bin bin = manager.pool[ poolable.m_GUID ];
                int count = bin.instances.Count;
				for (int i = 0; i < count; i++ )
				{
					GameObject go = bin.instances[i];
                    // In-use copies have been reparented, so only children of the manager are
                    // free.
                    if (go.transform.parent != manager.transform)
                    {
                        continue;
                    }
                    go.transform.parent = parent;
                    // Local state is restored before position and rotation, so the recorded local
                    // values do not overwrite the new placement.
                    SetInitialValuesRecursive(go, manager.MaxResetDepth);
                    go.transform.position = position;
                    go.transform.rotation = rotation;
                    go.SetActive(true);
                    // A copy despawned before has already run Start, so it is queued for Update to
                    // resend it; fresh copies get Unity's own Start on first activation.
                    if (go.GetComponent<Poolable>().m_DeSpawned && !manager.queue.Contains(go))
                    {
                        manager.queue.Enqueue(go);
                    }
					return go;
				}
			}
			AddReserve( poolable.gameObject, 1 );
		}
		Debug.LogWarning("Can't reserve GameObject.");
        // This fallback is unpooled and ignores the chosen parent.
        return GameObject.Instantiate(prefab, position, rotation);
	}
	public static GameObject Spawn( GameObject prefab, Transform parent=null )
	{
		return Spawn( prefab, Vector3.zero, Quaternion.identity, parent );
	}
	public static void DeSpawn( GameObject instance )
	{
		if (null == instance)
			return;
		if (null == manager)
			return;
		// Already inactive instances are ignored, so despawning twice does nothing.
		if (!instance.activeSelf)
			return;
		// Sent before the checks, so receivers run even when the instance is then destroyed.
		instance.BroadcastMessage("OnDeSpawn", SendMessageOptions.DontRequireReceiver);
		
		Poolable poolable = instance.GetComponent<Poolable>();
		if (null == poolable) 
		{
			Debug.LogWarning("GameObject need to have Poolable component:" + instance.name );
			Destroy( instance );
			return;
		}
		
		if( poolable.m_DoNotPool )
		{
			Destroy( instance );
			return;
		}
		// Only instances listed in their Guid's bin return to the pool; others are destroyed.
		if (manager.pool.ContainsKey( poolable.m_GUID ) && 
		   manager.pool[ poolable.m_GUID ].instances.Contains( instance ) )
		{
			poolable.m_DeSpawned = true;
			instance.SetActive( false );
			instance.transform.parent = manager.transform;
			return;
		}
		Debug.LogWarning("GameObject "+ instance.name +" can't be found in pool.");
		Destroy( instance );
	}
	
	/// <summary>
	/// Add the reserved space.
	/// </summary>
	/// <param name="prefab">Prefab.</param>
	/// <param name="count">if count == 0 instantiate the value of m_ReservedCount if there are no reserved instances.</param>
	public static void AddReserve( GameObject prefab, int count = 0 )
	{
		Poolable poolable = prefab.GetComponent<Poolable>();
		if( null == poolable )
		{
			Debug.LogWarning("GameObject need to have Poolable component:" + prefab.name );
			return;
		}
		
		Bin bin = null;
		if( !manager.pool.ContainsKey( poolable.m_GUID ) )
		{
			bin = new Bin();
			bin.instances = new List<GameObject>();
			manager.pool.Add( poolable.m_GUID, bin );
		}
		else
		{
			bin = manager.pool[ poolable.m_GUID ];
		}
		if( count == 0 )
        {
			// Zero means top up: m_ReservedCount 5 with 3 existing copies creates 2, and a full
			// bin creates none.
			count =	Mathf.Max(0, poolable.m_ReservedCount - bin.instances.Count);
		}
		for( int i = 0; i < count; i++ )
		{
			GameObject go = GameObject.Instantiate( prefab );
			go.transform.parent = manager.transform;
			// Recorded before deactivation, so the root's stored active flag is the prefab's.
			CreateInitialValuesRecursive( go, manager.MaxResetDepth );
			// Set explicitly so each copy carries the prefab's bin key.
			go.GetComponent<Poolable>().m_GUID = poolable.m_GUID;
			go.SetActive( false );
			bin.instances.Add( go );
			manager.reservedCount++;
		}
	}
	public static void ClearCache(Poolable.Priority priority)
	{
		if(null != manager)
		{
			// Iterates a copy so bins can be removed from manager.pool inside the loop.
			Dictionary<Guid, Bin> resPool = new Dictionary<Guid, Bin>(manager.pool);
			foreach (KeyValuePair<Guid, Bin> e in resPool)
			{
				Bin resBin = e.Value;
				// i advances only when the entry is kept, since RemoveAt shifts the next entry
				// into i.
				for (int i = 0; i < resBin.instances.Count; )
				{
					// Destroyed objects compare equal to null; their slots are dropped.
					if(resBin.instances[i] == null)
					{
						resBin.instances.RemoveAt(i);
						manager.reservedCount--;
						continue;
					}
					Poolable resPoolable = resBin.instances[i].GetComponent<Poolable>();
					// Matching instances are destroyed whether free or currently spawned.
					if( null == resPoolable ||
						resPoolable.m_Priority == priority)
					{
						Destroy(resBin.instances[i]);
						resBin.instances.RemoveAt(i);
						manager.reservedCount--;
					}
					else
					{
						i++;
					}
				}
				if (resBin.instances.Count == 0)
				{
					manager.pool.Remove(e.Key);
				}
			}
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
	private static void CreateInitialValuesRecursive( GameObject go, int depth )
	{
		InitialValues iv = go.GetComponent<InitialValues>();
		if( null == iv )
		{
			iv = go.AddComponent<InitialValues>();
		}
		iv.m_Active = go.activeSelf;
		iv.m_LocalPosition = go.transform.localPosition;
		iv.m_LocalRotation = go.transform.localRotation;
		iv.m_LocalScale = go.transform.localScale;
		if( depth > 0 )
		{
			for( int i = 0; i < go.transform.childCount; i++ )
			{
				CreateInitialValuesRecursive( go.transform.GetChild(i).gameObject, depth - 1 );
			}
		}
	}
	private static void SetInitialValuesRecursive( GameObject go, int depth )
	{
		InitialValues iv = go.GetComponent<InitialValues>();
		if( null != iv )
		{
			go.SetActive( iv.m_Active );
			go.transform.localPosition = iv.m_LocalPosition;
			go.transform.localRotation = iv.m_LocalRotation;
			go.transform.localScale = iv.m_LocalScale;
		}
		if( depth > 0 )
		{
			for( int i = 0; i < go.transform.childCount; i++ )
			{
				SetInitialValuesRecursive( go.transform.GetChild(i).gameObject, depth - 1 );
			}
		}
	}
	private void Awake()
	{
		manager = this;
		
		GameObject go = new GameObject("Default Root");
		default_root = go.transform;
		default_root.position = Vector3.zero;
	}
	private void Update()
	{
		// The queue is drained first, so objects enqueued while Start runs wait for the next
		// frame.
		queueTmp.Clear();
		while( queue.Count > 0 )
		{
			queueTmp.Enqueue( queue.Dequeue() );
		}
		while( queueTmp.Count > 0 )
		{
			GameObject go = queueTmp.Dequeue();
			RecursiveStart( go );
		}
		while( queueDelay.Count > 0 )
		{
			queue.Enqueue( queueDelay.Dequeue() );
		}
	}
	private void RecursiveStart( GameObject go )
	{
		if( null != go )
		{
			// Start is resent only to active objects; ones inactive only through a parent are retried
			// later, and ones inactive themselves are dropped.
			if( go.activeInHierarchy )
			{
				// Read before Start runs, so children that Start adds are not visited here.
				int count = go.transform.childCount;
				go.SendMessage("Start", SendMessageOptions.DontRequireReceiver );
				for( int i = 0; i < count; i++ )
				{
					Transform child = go.transform.GetChild( i );
					if (child != null)
					{
						RecursiveStart(child.gameObject);
					}
				}
			}
			else if( go.activeSelf )
			{
				queueDelay.Enqueue( go );
			}
		}
	}
}
