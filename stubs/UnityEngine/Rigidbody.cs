// Stands in for the Unity engine: Rigidbody, which keeps its values; nothing falls or slides by itself.
namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1;
		public bool useConeFriction;
		public RigidbodyInterpolation interpolation;

		public void MovePosition(Vector3 position) { transform.position = position; }
		// A force over one physics step.
		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) / mass * Time.fixedDeltaTime; }
	}
}
