// Stand-in for the Unity engine: a set of layers, one bit a layer.
namespace UnityEngine
{
	/// <summary>
	/// LayerMask
	/// </summary>
	public struct LayerMask
	{
		private int m_Mask;

		public static implicit operator int( LayerMask mask )
		{
			return mask.m_Mask;
		}
		public static implicit operator LayerMask( int mask )
		{
			return new LayerMask { m_Mask = mask };
		}
	}
}
