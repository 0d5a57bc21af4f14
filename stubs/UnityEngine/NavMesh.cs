// Stand-in for the Unity 4 engine: NavMeshAgent without a mesh. SetDestination moves the object
// straight toward the point at speed each frame until within stoppingDistance; like Unity's
// avoidance, an agent does not step within two radii of another agent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public float height = 2f;
		public float radius = 0.5f;
		public bool updatePosition = true;
		public bool updateRotation = true;
		Vector3 destination;
		bool moving;

		public Vector3 velocity { get; private set; }
		public float remainingDistance { get { return moving ? Vector3.Distance(transform.position, destination) : 0f; } }

		/// <summary>
		/// Always returns true and needs no mesh, unlike Unity, which returns false when the
		/// request fails, as for an agent that is not on a NavMesh.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			destination = target;
			moving = true;
			return true;
		}

		public void Stop()
		{
			moving = false;
			velocity = Vector3.zero;
		}

		static float Flat(Vector3 v) { return new Vector3(v.x, 0, v.z).magnitude; }

		internal static void MoveAll()
		{
			List<NavMeshAgent> agents = Engine.All<NavMeshAgent>();
			foreach (NavMeshAgent agent in agents) {
				agent.velocity = Vector3.zero;
				if (!agent.enabled || !agent.moving) continue;
				Vector3 toTarget = agent.destination - agent.transform.position;
				float distance = toTarget.magnitude;
				if (distance <= agent.stoppingDistance || distance < 0.01f) continue;
				float step = Mathf.Clamp(agent.speed * Time.deltaTime, 0f, distance - agent.stoppingDistance);
				Vector3 next = agent.transform.position + toTarget.normalized * step;
				bool blocked = agents.Exists(other => {
					float gap = Flat(next - other.transform.position);
					return other != agent && other.enabled && gap < agent.radius + other.radius
						&& gap < Flat(agent.transform.position - other.transform.position);
				});
				if (blocked) continue;
				agent.velocity = toTarget.normalized * agent.speed;
				if (agent.updatePosition) agent.transform.position = next;
				if (agent.updateRotation && (toTarget.x != 0 || toTarget.z != 0))
					agent.transform.rotation = Quaternion.LookRotation(new Vector3(toTarget.x, 0, toTarget.z));
			}
		}
	}

	public class NavMeshObstacle : Behaviour { }
}
