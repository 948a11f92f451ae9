// Stands in for the Unity engine: Collider, a unit box under its object's transform, and Collision.
using N = System.Numerics;

namespace UnityEngine
{
	public class Collider : Component
	{
		public PhysicMaterial material = new PhysicMaterial();
		public bool isTrigger;

		// The box's bounds in the world.
		internal void Box(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = min * -1;
			for (int corner = 0; corner < 8; corner++)
			{
				Vector3 p = transform.position + transform.rotation * Vector3.Scale(new Vector3((corner & 1) - 0.5f, (corner >> 1 & 1) - 0.5f, (corner >> 2 & 1) - 0.5f), transform.lossyScale);
				min = N.Vector3.Min(min, p);
				max = N.Vector3.Max(max, p);
			}
		}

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
