// Stand-in for the Unity engine: the frame clock, advanced by Engine.Frame.
namespace UnityEngine
{
	/// <summary>
	/// Time
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
}
