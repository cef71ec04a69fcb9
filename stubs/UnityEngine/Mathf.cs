// Stand-in for the Unity engine: the math helpers that are called.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Mathf
	/// </summary>
	public static class Mathf
	{
		public static float Max( float a, float b )
		{
			return Math.Max( a, b );
		}
		public static int Max( int a, int b )
		{
			return Math.Max( a, b );
		}
		public static int FloorToInt( float f )
		{
			return (int)Math.Floor( f );
		}
	}
}
