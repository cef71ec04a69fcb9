/*
 * Snapshot of an object's active flag and local transform, restored on reuse.
 */
using UnityEngine;

/// <summary>
/// InitialValues
/// </summary>
public class InitialValues : MonoBehaviour {

	public bool m_Active;
	public Vector3 m_LocalPosition;
	public Quaternion m_LocalRotation;
	public Vector3 m_LocalScale;
}
