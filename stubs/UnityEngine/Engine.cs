// Stand-in for the Unity engine: its frame loop, which the example and the tests play.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Engine
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// The live scripts, in order of creation.
		/// </summary>
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

		/// <summary>
		/// Plays one frame: advances the time, runs the pending Starts, then the Updates, of the scripts
		/// whose objects are active in the hierarchy.
		/// </summary>
		public static void Frame( float deltaTime )
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] live = s_Behaviours.ToArray();
			foreach( MonoBehaviour b in live )
			{
				if( !b.m_Started && Runs( b ) )
				{
					b.m_Started = true;
					b.Call( "Start" );
				}
			}
			foreach( MonoBehaviour b in live )
			{
				if( b.m_Started && Runs( b ) )
				{
					b.Call( "Update" );
				}
			}
		}
		private static bool Runs( MonoBehaviour b )
		{
			return !b.m_Destroyed && b.gameObject.activeInHierarchy;
		}
	}
}
