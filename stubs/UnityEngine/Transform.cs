// Plain stand-in for Unity's engine API: Transform (position and scale through the parents; rotation kept, not applied).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		// World position: the parent's position plus the local position scaled by the parent's scale.
		public Vector3 position
		{
			get
			{
				if ((object)m_Parent == null)
					return m_LocalPosition;
				return m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
			}
			set
			{
				if ((object)m_Parent == null)
				{
					m_LocalPosition = value;
					return;
				}
				m_LocalPosition = Divide(value - m_Parent.position, m_Parent.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
		}

		// Setting the parent keeps the world position and scale, as Unity does.
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if ((object)newParent == (object)m_Parent)
				return;
			for (Transform t = newParent; (object)t != null; t = t.m_Parent)
			{
				if ((object)t == this)
					return;
			}
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			Engine.ChangeHierarchy(gameObject, () =>
			{
				if ((object)m_Parent != null)
					m_Parent.m_Children.Remove(this);
				m_Parent = newParent;
				if ((object)newParent != null)
					newParent.m_Children.Add(this);
				if (worldPositionStays)
				{
					position = worldPosition;
					m_LocalScale = (object)newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
				}
			});
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null)
					t = t.m_Parent;
				return t;
			}
		}

		public Transform GetChild(int index) { return m_Children[index]; }

		// Finds a child by name, or by path "Child/Grandchild".
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_Children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if ((object)next == null)
					return null;
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}
}
