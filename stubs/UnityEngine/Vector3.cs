// Stand-in for the Unity engine: a point or size in space.
namespace UnityEngine
{
	/// <summary>
	/// Vector3
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public static Vector3 zero
		{
			get { return new Vector3(); }
		}

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public Vector3( float x, float y ) : this( x, y, 0f )
		{
		}
		public static Vector3 operator +( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}
		public static Vector3 operator -( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		}
	}
}
