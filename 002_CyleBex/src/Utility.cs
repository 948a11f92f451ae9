using UnityEngine;

public static class Utility
{
	/// <summary>
	/// Makes a copy of the prefab under the parent; what is not kept of the copy's local position, rotation
	/// and scale is reset, which puts it at the parent's origin.
	/// </summary>
	public static GameObject instantiate_child_to_parent(GameObject prefab, GameObject parent, bool keep_position, bool keep_rotation, bool keep_scale)
	{
		GameObject child = (GameObject)Object.Instantiate(prefab);
		Transform transform = child.transform;
		Vector3 position = transform.localPosition;
		Quaternion rotation = transform.localRotation;
		Vector3 scale = transform.localScale;
		transform.parent = parent.transform;
		transform.localPosition = keep_position ? position : Vector3.zero;
		transform.localRotation = keep_rotation ? rotation : Quaternion.identity;
		transform.localScale = keep_scale ? scale : Vector3.one;
		return child;
	}
}
