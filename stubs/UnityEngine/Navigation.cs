// Stand-in for Unity's engine (not Unity's code): NavMeshAgent and OffMeshLink.
// There is no navigation mesh: the agent walks straight to its destination in the horizontal plane.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updatePosition = true;
		public bool updateRotation = true;

		bool hasDestination;
		bool stopped;
		Vector3 target;
		Vector3 currentVelocity;

		public bool pathPending { get { return false; } }
		public Vector3 velocity { get { return currentVelocity; } }

		public Vector3 destination { get { return target; } }

		// The horizontal distance to the destination; 0 with no path.
		public float remainingDistance
		{
			get { return hasDestination ? flatOffset().magnitude : 0f; }
		}

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasDestination = true;
			stopped = false;
			return true;
		}

		public void Stop()
		{
			stopped = true;
			currentVelocity = Vector3.zero;
		}

		public void Resume()
		{
			stopped = false;
		}

		public void ResetPath()
		{
			hasDestination = false;
			currentVelocity = Vector3.zero;
		}

		Vector3 flatOffset()
		{
			Vector3 d = target - transform.position;
			d.y = 0f;
			return d;
		}

		void Update()
		{
			currentVelocity = Vector3.zero;
			if (stopped || !hasDestination || Time.deltaTime <= 0f) return;
			Vector3 d = flatOffset();
			float distance = d.magnitude;
			if (distance <= stoppingDistance) return;
			float step = Mathf.Min(speed * Time.deltaTime, distance);
			Vector3 move = d / distance * step;
			transform.position = transform.position + move;
			currentVelocity = move / Time.deltaTime;
		}
	}

	public class OffMeshLink : Component
	{
		public bool activated = true;
	}
}
