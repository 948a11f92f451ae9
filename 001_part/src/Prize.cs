/*
 * Stores a prize's display offset, rotation, scale and spawn rotation, and enables rigidbody
 * interpolation on Start when configured.
 */
using UnityEngine;


[System.Serializable]
public class Prize : MonoBehaviour {

	public Vector3 m_display_offset;
	public Vector3 m_display_rotation;
	public Vector3 m_display_scale = Vector3.one;
	public Vector3 m_spawn_rotation;
 
	public virtual void Start () {
		if( rigidbody && ABVariables.use_interpolation == 1 ){ rigidbody.interpolation = RigidbodyInterpolation.Interpolate; }
	}
}
