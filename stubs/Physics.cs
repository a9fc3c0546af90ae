// Stand-in for the Unity engine (UnityEngine): ray casts against sphere colliders, a character
// controller, a rigidbody and a navigation agent that walks straight to its destination.
using System;
using System.Linq;

namespace UnityEngine
{
	// A sphere of radius around the object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		// Moves at speed units a second on the ground plane.
		public void SimpleMove(Vector3 speed) => transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
	}

	// A mass of 1: an impulse adds to velocity as it is.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest collider of an active object on a layer of the mask, skipping any whose sphere
		// holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (GameObject g in Engine.objects.Where(g => g.active && ((1 << g.layer) & layerMask) != 0))
				foreach (Collider c in g.components.OfType<Collider>())
				{
					Vector3 toCenter = c.transform.position - origin;
					float along = Vector3.Dot(toCenter, d), miss = Vector3.Dot(toCenter, toCenter) - along * along;
					if (toCenter.magnitude <= c.radius || along < 0 || miss > c.radius * c.radius) continue;
					float distance = along - (float)Math.Sqrt(c.radius * c.radius - miss);
					if (distance > nearest) continue;
					nearest = distance;
					hitInfo.point = origin + d * distance;
					hitInfo.normal = (hitInfo.point - c.transform.position).normalized;
					hitInfo.collider = c;
				}
			return hitInfo.collider != null;
		}
	}

	// Walks straight to its destination at speed, turned the way it walks; there is no mesh.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool autoBraking = true;
		bool hasPath, stopped;
		Vector3 target;
		int asked = -1;

		public Vector3 destination
		{
			get => hasPath ? target : transform.position;
			set
			{
				target = value;
				hasPath = true;
				asked = Engine.frame;
			}
		}

		// A path asked for is worked out by the next frame; meanwhile the remaining distance reads 0.
		public bool pathPending => asked == Engine.frame;
		public float remainingDistance => pathPending ? 0 : Vector3.Distance(destination, transform.position);
		public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
		public Vector3 desiredVelocity => stopped || !live ? new Vector3() : (destination - transform.position).normalized * speed;

		public void Stop() => stopped = true;
		public void ResetPath() => hasPath = false;

		void Update()
		{
			Vector3 way = destination - transform.position;
			if (stopped || pathPending || way.magnitude == 0) return;
			transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
		}
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
