// Stand-in for the Unity engine: a rotation, only stored, never applied.
namespace UnityEngine
{
	/// <summary>
	/// Quaternion
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity
		{
			get { return new Quaternion { w = 1f }; }
		}
	}
}
