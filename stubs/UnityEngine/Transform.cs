// Stand-in for the Unity engine: an object's place in the scene. It composes only positions with the
// parent's; rotation and scale are kept as set.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Transform
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		private Transform m_Parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3( 1f, 1f, 1f );
		public int childCount
		{
			get { return m_Children.Count; }
		}
		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}
		public Vector3 position
		{
			get { return null == m_Parent ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = null == m_Parent ? value : value - m_Parent.position; }
		}
		/// <summary>
		/// Setting the parent keeps the world position, and wakes the object if it becomes active.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				bool was_active = gameObject.activeInHierarchy;
				if( null != m_Parent )
				{
					m_Parent.m_Children.Remove( this );
				}
				m_Parent = value;
				if( null != value )
				{
					value.m_Children.Add( this );
				}
				position = world;
				gameObject.Wake( !was_active );
			}
		}
		public Transform GetChild( int index )
		{
			return m_Children[ index ];
		}
	}
}
