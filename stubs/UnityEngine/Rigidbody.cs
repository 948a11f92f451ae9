// Stands in for the Unity engine: Rigidbody, which keeps its values; the physics step (Physics.Step) lets it fall
// straight down unless it is kinematic, and nothing slides or tips.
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
		public bool isKinematic;
		// What the body rests on since it last landed.
		internal Collider ground;

		public void MovePosition(Vector3 position) { transform.position = position; }
		// A force over one physics step.
		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) / mass * Time.fixedDeltaTime; }
	}
}
