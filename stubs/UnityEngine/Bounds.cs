// Stand-in for the Unity engine: an axis-aligned box.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Bounds
	/// </summary>
	public struct Bounds
	{
		private Vector3 m_Min;
		private Vector3 m_Max;

		public Vector3 max
		{
			get { return m_Max; }
		}

		public Bounds( Vector3 center, Vector3 size )
		{
			Vector3 extents = new Vector3( size.x / 2f, size.y / 2f, size.z / 2f );
			m_Min = center - extents;
			m_Max = center + extents;
		}
		/// <summary>
		/// Grows the box to hold the other one too.
		/// </summary>
		public void Encapsulate( Bounds bounds )
		{
			m_Min = new Vector3( Math.Min( m_Min.x, bounds.m_Min.x ), Math.Min( m_Min.y, bounds.m_Min.y ), Math.Min( m_Min.z, bounds.m_Min.z ) );
			m_Max = new Vector3( Math.Max( m_Max.x, bounds.m_Max.x ), Math.Max( m_Max.y, bounds.m_Max.y ), Math.Max( m_Max.z, bounds.m_Max.z ) );
		}
	}
}
