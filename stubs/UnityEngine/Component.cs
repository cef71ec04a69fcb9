// Stand-in for the Unity engine: a part of a GameObject.
namespace UnityEngine
{
	/// <summary>
	/// Component
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}
}
