// Stands in for the Unity engine: Collider, a unit box under its object's transform, and Collision.
using N = System.Numerics;

namespace UnityEngine
{
	public class Collider : Component
	{
		public PhysicMaterial material = new PhysicMaterial();

		// Where the ray enters the box, in world units along it; none when it starts inside or misses.
		internal bool Enter(Ray ray, out float t)
		{
			Quaternion inverse = Quaternion.Inverse(transform.rotation);
			N.Vector3 scale = transform.lossyScale, o = (N.Vector3)(inverse * (ray.origin - transform.position)) / scale, d = (N.Vector3)(inverse * ray.direction) / scale;
			N.Vector3 a = (new N.Vector3(-0.5f) - o) / d, b = (new N.Vector3(0.5f) - o) / d, near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
			t = System.MathF.Max(near.X, System.MathF.Max(near.Y, near.Z));
			return t >= 0 && t <= System.MathF.Min(far.X, System.MathF.Min(far.Y, far.Z));
		}
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
	}

	public class Collision
	{
		public GameObject gameObject { get; set; }
		public Transform transform { get { return gameObject.transform; } }
	}
}
