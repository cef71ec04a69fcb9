// Stand-in for the Unity engine: an unseeded random source.
namespace UnityEngine
{
	/// <summary>
	/// Random
	/// </summary>
	public static class Random
	{
		/// <summary>
		/// A whole number from min up to, not including, max.
		/// </summary>
		public static int Range( int min, int max )
		{
			return System.Random.Shared.Next( min, max );
		}
	}
}
