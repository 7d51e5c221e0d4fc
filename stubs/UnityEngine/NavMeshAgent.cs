// Plain stand-in for Unity's engine API: NavMeshAgent walks its transform straight toward the destination at speed units a second.
namespace UnityEngine
{
	public sealed class NavMeshAgent : Behaviour
	{
		[SerializeField] internal float m_Speed = 3.5f;
		[SerializeField] internal float m_StoppingDistance;
		[SerializeField] internal bool m_UpdateRotation = true;

		Vector3 m_Destination;
		bool m_HasPath;
		bool m_Stopped;
		Vector3 m_Velocity;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
		public bool updateRotation { get { return m_UpdateRotation; } set { m_UpdateRotation = value; } }

		// There is no navigation mesh: the path is the straight line, known at once.
		public bool pathPending { get { return false; } }

		public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		// As in Unity 4, a stopped agent keeps its path and stays put until Resume.
		public void Stop()
		{
			m_Stopped = true;
			m_Velocity = Vector3.zero;
		}

		public void Resume() { m_Stopped = false; }

		public void ResetPath()
		{
			m_HasPath = false;
			m_Velocity = Vector3.zero;
		}

		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			ResetPath();
			return true;
		}

		// Each frame while enabled: a step of speed * deltaTime toward the destination, ending stoppingDistance short of it.
		internal override void EngineUpdate()
		{
			m_Velocity = Vector3.zero;
			if (!m_HasPath || m_Stopped || Time.deltaTime <= 0f)
				return;
			Vector3 position = transform.position;
			float distance = Vector3.Distance(position, m_Destination);
			if (distance <= m_StoppingDistance)
				return;
			float step = Mathf.Min(m_Speed * Time.deltaTime, distance - m_StoppingDistance);
			Vector3 next = Vector3.MoveTowards(position, m_Destination, step);
			if (distance - step <= 1E-04f)
				next = m_Destination;
			transform.position = next;
			m_Velocity = (next - position) / Time.deltaTime;
		}

		internal override void EngineDisable() { m_Velocity = Vector3.zero; }
	}
}
