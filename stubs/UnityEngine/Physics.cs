// Stands in for the Unity engine: Physics.Raycast against the colliders' boxes, and the least physics step: bodies fall
// straight down and land on the box below them.
using System.Collections.Generic;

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

		// Each body that is not kinematic falls under gravity until its box rests on the top of the nearest box below it that is
		// not a trigger; on landing, both objects hear OnCollisionEnter. Boxes are taken as they stood before the step.
		internal static void Step(float dt)
		{
			var solids = new List<(Collider collider, Vector3 min, Vector3 max)>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (!c.isTrigger && !c.destroyed)
				{
					c.Box(out Vector3 min, out Vector3 max);
					solids.Add((c, min, max));
				}
			foreach (var own in solids)
			{
				Rigidbody body = own.collider.GetComponent<Rigidbody>();
				if (!body || body.isKinematic) continue;
				Collider under = null;
				float top = float.NegativeInfinity;
				foreach (var s in solids)
					if (s.collider != own.collider && s.max.y <= own.min.y + 1e-4f && s.max.y > top
						&& s.min.x < own.max.x && s.max.x > own.min.x && s.min.z < own.max.z && s.max.z > own.min.z)
					{
						under = s.collider;
						top = s.max.y;
					}
				body.velocity.y -= 9.81f * dt;
				Vector3 position = body.transform.position;
				if (under && own.min.y + body.velocity.y * dt <= top)
				{
					position.y += top - own.min.y;
					body.velocity.y = 0;
					if (body.ground != under)
					{
						body.ground = under;
						Collide(own.collider.gameObject, under.gameObject);
						Collide(under.gameObject, own.collider.gameObject);
					}
				}
				else
				{
					position.y += body.velocity.y * dt;
					body.ground = null;
				}
				body.transform.position = position;
			}
		}

		static void Collide(GameObject hears, GameObject other)
		{
			foreach (MonoBehaviour script in hears.GetComponents<MonoBehaviour>()) script.Call("OnCollisionEnter", new Collision { gameObject = other });
		}
	}
}
