// Stand-in for the Unity engine: the base of scene objects, with Unity's copy, destroy and null rules.
namespace UnityEngine
{
	/// <summary>
	/// Object
	/// </summary>
	public class Object
	{
		private static int s_LastInstanceId;
		private readonly int m_InstanceId = ++s_LastInstanceId;
		internal bool m_Destroyed;

		public string name { get; set; }

		/// <summary>
		/// Copies the object with its children and components; Awake and OnEnable run once the whole copy is made.
		/// </summary>
		public static GameObject Instantiate( GameObject original )
		{
			GameObject copy = original.Clone( null );
			copy.Wake( true );
			return copy;
		}
		public static GameObject Instantiate( GameObject original, Vector3 position, Quaternion rotation, Transform parent = null )
		{
			GameObject copy = Instantiate( original );
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.parent = parent;
			return copy;
		}
		public static void Destroy( GameObject obj )
		{
			Transform parent = obj.transform.parent;
			if( null != parent )
			{
				parent.m_Children.Remove( obj.transform );
			}
			obj.Remove();
		}
		/// <summary>
		/// A destroyed object equals null, as in Unity.
		/// </summary>
		public static bool operator ==( Object a, Object b )
		{
			bool a_null = (object)a == null || a.m_Destroyed;
			bool b_null = (object)b == null || b.m_Destroyed;
			return a_null || b_null ? a_null && b_null : ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b )
		{
			return !( a == b );
		}
		public override bool Equals( object other )
		{
			return this == other as Object;
		}
		/// <summary>
		/// The instance id, numbered in order of creation.
		/// </summary>
		public override int GetHashCode()
		{
			return m_InstanceId;
		}
	}
}
