// Stand-in for the Unity engine: there are no loaded assets here.
namespace UnityEngine
{
	/// <summary>
	/// Resources
	/// </summary>
	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}
}
