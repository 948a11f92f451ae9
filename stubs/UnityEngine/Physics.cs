// Stands in for the Unity engine: Physics.Raycast against the colliders' boxes.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, -1); }

		// Every object is on the Default layer (0), so a mask without it hits nothing.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			if ((layerMask & 1) == 0) return false;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				float t;
				if (c.gameObject.activeInHierarchy && c.Enter(ray, out t) && t <= distance && (hitInfo.collider == null || t < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
			}
			return hitInfo.collider != null;
		}
	}
}
