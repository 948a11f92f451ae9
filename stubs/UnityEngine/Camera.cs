// Stands in for the Unity engine: Camera, a perspective view along its +Z over the whole screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The enabled camera of an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Half the view's height and width at one unit in front of the camera.
		float halfHeight { get { return MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float halfWidth { get { return halfHeight * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * halfWidth, (2 * position.y / Screen.height - 1) * halfHeight, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		// x and y in pixels from the bottom left, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / p.z / halfWidth + 1) * Screen.width / 2, (p.y / p.z / halfHeight + 1) * Screen.height / 2, p.z);
		}
	}
}
