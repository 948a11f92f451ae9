/*
 * Slowly orbits the camera around the world origin while aiming it just below, and picks whichever
 * scene model currently lies nearest the main camera.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class GameSelectionCameraBehavior : MonoBehaviour
{
	public GameObject[] gameSceneModels;
	public virtual void Update()
	{
		// Turns 5 degrees per second about the world Y axis, independent of frame rate.
		transform.RotateAround(Vector3.zero, Vector3.up, 5*Time.deltaTime);
		transform.LookAt(new Vector3(0, -4, 0));
	}
	public virtual GameObject FindClosestGameModelToCamera()
	{
		// Comparing in the first model's parent space matches each model's localPosition, so all
		// models must share that parent and the array must be non-empty.
		Vector3 camera_pos_in_local_space = gameSceneModels[0].transform.parent.transform.InverseTransformPoint(Camera.main.transform.position);
		GameObject best_candidate = null;
		float best_sqrmag = Mathf.Infinity;
		foreach (GameObject go in gameSceneModels)
		{
			float sqrmag = (go.transform.localPosition - camera_pos_in_local_space).sqrMagnitude;
			if (sqrmag < best_sqrmag)
			{
				best_sqrmag = sqrmag;
				best_candidate = go;
			}
		}
		return best_candidate;
	}
}
