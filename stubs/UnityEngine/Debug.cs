// Stand-in for the Unity engine: the log, written to standard error.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Debug
	/// </summary>
	public static class Debug
	{
		public static void LogWarning( object message )
		{
			Console.Error.WriteLine( message );
		}
	}
}
