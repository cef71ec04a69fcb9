// Stand-in for the Unity engine: marks a field the editor does not show; nothing reads it here.
using System;

namespace UnityEngine
{
	/// <summary>
	/// HideInInspector
	/// </summary>
	public class HideInInspector : Attribute
	{
	}
}
