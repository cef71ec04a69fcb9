// Stand-in for the Unity engine: a script, whose Awake, OnEnable, Start, Update and OnDestroy are called by name.
using System;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// MonoBehaviour
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool m_Awoken;
		internal bool m_Started;

		internal void Wake( bool enable )
		{
			if( !m_Awoken )
			{
				m_Awoken = true;
				Call( "Awake" );
			}
			if( enable )
			{
				Call( "OnEnable" );
			}
		}
		/// <summary>
		/// Calls the named method, public or private, without arguments, if the script has it.
		/// </summary>
		internal void Call( string method )
		{
			MethodInfo m = GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
			if( null != m )
			{
				m.Invoke( this, null );
			}
		}
	}
}
