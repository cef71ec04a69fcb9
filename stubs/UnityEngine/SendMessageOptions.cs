// Stand-in for the Unity engine: how a message treats a missing receiver; here it is never an error.
namespace UnityEngine
{
	/// <summary>
	/// SendMessageOptions
	/// </summary>
	public enum SendMessageOptions
	{
		DontRequireReceiver
	}
}
