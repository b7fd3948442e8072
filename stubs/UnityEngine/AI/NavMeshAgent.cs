// Stand-in for Unity (UnityEngine.AI): a navigation agent that walks straight to its destination at its speed each frame; not the real engine.
namespace UnityEngine.AI
{
	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	public sealed class NavMeshAgent : Behaviour
	{
		Vector3 target;

		public NavMeshAgent() => StandInRunner.Ensure();

		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public bool isStopped { get; set; }
		public int areaMask { get; set; } = -1;
		public bool hasPath { get; private set; }
		/// <summary>
		/// Here a path is ready at once, while Unity may compute it over later frames and keeps
		/// pathPending true until then.
		/// </summary>
		public bool pathPending => false;
		public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }
		public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;
		public NavMeshPath path => new NavMeshPath { corners = hasPath ? new[] { transform.position, target } : new Vector3[0] };

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}

		public void ResetPath()
		{
			hasPath = false;
		}

		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			ResetPath();
			return true;
		}

		internal void Step(float dt)
		{
			float left = remainingDistance - stoppingDistance;
			if (!isActiveAndEnabled || !hasPath || isStopped || left <= 0f || dt <= 0f) return;
			var dir = (target - transform.position).normalized;
			transform.position = speed * dt >= left ? target - dir * stoppingDistance : transform.position + dir * (speed * dt);
			if (dir.x != 0f || dir.z != 0f) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
		}
	}
}
