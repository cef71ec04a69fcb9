// Stand-in for the Unity engine: there are no meshes, so a renderer's world-space bounds are set by hand.
namespace UnityEngine
{
	/// <summary>
	/// Renderer
	/// </summary>
	public class Renderer : Component
	{
		public Bounds bounds;
	}
}
