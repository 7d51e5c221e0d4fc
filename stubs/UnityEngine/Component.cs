// Plain stand-in for Unity's engine API: Component, Behaviour, MonoBehaviour, coroutines and their yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_EnableSent;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		internal override string GetName() { return (object)m_GameObject != null ? m_GameObject.name : base.GetName(); }
		internal override void SetName(string value)
		{
			if ((object)m_GameObject != null)
				m_GameObject.name = value;
			else
				base.SetName(value);
		}

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Animation animation { get { return m_GameObject.animation; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		// The engine's own hooks; MonoBehaviour turns them into the script messages.
		internal virtual bool IsEnabled { get { return true; } }
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }
		internal virtual void EngineUpdate() { }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		internal bool m_Enabled = true;

		// Enabling or disabling a live, awoken behaviour sends OnEnable/OnDisable.
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (!value)
					Engine.SendDisable(this);
				else if (m_Awoken && IsAlive && m_GameObject.IsLive)
					Engine.SendEnable(this);
			}
		}

		internal override bool IsEnabled { get { return m_Enabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal override void EngineAwake() { Engine.Send(this, "Awake"); }
		internal override void EngineEnable() { Engine.Send(this, "OnEnable"); }
		internal override void EngineDisable() { Engine.Send(this, "OnDisable"); }
		internal override void EngineDestroy() { Engine.Send(this, "OnDestroy"); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		// A coroutine runs at once up to its first yield.
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal object m_Waiting;
		internal float m_ResumeTime;
		internal int m_YieldFrame;
		internal bool m_Done;
		internal bool m_Stopped;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
