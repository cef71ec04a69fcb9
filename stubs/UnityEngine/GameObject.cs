// Stand-in for the Unity engine: an object in the scene, with its components, children and active state.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// GameObject
	/// </summary>
	public class GameObject : Object
	{
		private readonly List<Component> m_Components = new List<Component>();
		private bool m_ActiveSelf = true;

		public int layer { get; set; }
		public Transform transform { get; private set; }
		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && ( null == transform.parent || transform.parent.gameObject.activeInHierarchy ); }
		}

		public GameObject( string name )
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}
		public void SetActive( bool value )
		{
			bool was_active = activeInHierarchy;
			m_ActiveSelf = value;
			Wake( !was_active );
		}
		public T GetComponent<T>()
		{
			foreach( Component c in m_Components )
			{
				if( c is T t )
				{
					return t;
				}
			}
			return default( T );
		}
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}
		/// <summary>
		/// Calls the named method on each script of this object.
		/// </summary>
		public void SendMessage( string methodName, SendMessageOptions options )
		{
			foreach( Component c in m_Components.ToArray() )
			{
				( c as MonoBehaviour )?.Call( methodName );
			}
		}
		/// <summary>
		/// Calls the named method on each script of this object and of all its descendants.
		/// </summary>
		public void BroadcastMessage( string methodName, SendMessageOptions options )
		{
			SendMessage( methodName, options );
			for( int i = 0; i < transform.childCount; i++ )
			{
				transform.GetChild( i ).gameObject.BroadcastMessage( methodName, options );
			}
		}
		private Component AddComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type );
			c.gameObject = this;
			m_Components.Add( c );
			if( c is MonoBehaviour b )
			{
				Engine.s_Behaviours.Add( b );
				if( activeInHierarchy )
				{
					b.Wake( true );
				}
			}
			return c;
		}
		/// <summary>
		/// Runs Awake on the scripts that have not had it, once this object is active in the hierarchy, and
		/// OnEnable on all of them when enable says that it has just become so.
		/// </summary>
		internal void Wake( bool enable )
		{
			if( !activeInHierarchy )
			{
				return;
			}
			foreach( Component c in m_Components.ToArray() )
			{
				( c as MonoBehaviour )?.Wake( enable );
			}
			for( int i = 0; i < transform.childCount; i++ )
			{
				transform.GetChild( i ).gameObject.Wake( enable );
			}
		}
		/// <summary>
		/// Copies this object and its children, with the original's active state; no Awake runs until the
		/// caller wakes the copy. Each component is a new one of its type carrying the original's public
		/// field values.
		/// </summary>
		internal GameObject Clone( Transform parent )
		{
			GameObject copy = new GameObject( name );
			copy.m_ActiveSelf = false;
			copy.layer = layer;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach( Component c in m_Components )
			{
				if( c is Transform )
				{
					continue;
				}
				Component n = copy.AddComponent( c.GetType() );
				foreach( FieldInfo f in c.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public ) )
				{
					f.SetValue( n, f.GetValue( c ) );
				}
			}
			for( int i = 0; i < transform.childCount; i++ )
			{
				transform.GetChild( i ).gameObject.Clone( copy.transform );
			}
			copy.m_ActiveSelf = m_ActiveSelf;
			return copy;
		}
		/// <summary>
		/// Takes this object and its children out of the scene; scripts that had Awake get OnDestroy.
		/// </summary>
		internal void Remove()
		{
			m_Destroyed = true;
			foreach( Component c in m_Components )
			{
				c.m_Destroyed = true;
				if( c is MonoBehaviour b && Engine.s_Behaviours.Remove( b ) && b.m_Awoken )
				{
					b.Call( "OnDestroy" );
				}
			}
			foreach( Transform child in transform.m_Children )
			{
				child.gameObject.Remove();
			}
		}
	}
}
