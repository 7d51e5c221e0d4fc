// Plain stand-in for Unity's engine API: GameObject, its components, active flag, tag and the static finders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_PrefabAsset;
		internal bool m_DontDestroyOnLoad;
		internal bool m_BeingDestroyed;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.RegisterGameObject(this);
			m_Transform = new Transform();
			AttachComponent(m_Transform);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = m_Transform.parent;
				return m_ActiveSelf && ((object)parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		// A prefab asset (EngineHost.CreatePrefab) and everything under it is outside the scene.
		internal bool InScene { get { return !m_Transform.root.gameObject.m_PrefabAsset; } }

		// Live objects get messages and are found by the finders.
		internal bool IsLive { get { return IsAlive && activeInHierarchy && InScene; } }

		// SetActive sends OnEnable/OnDisable (and Awake the first time) to the objects whose state changes.
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			Engine.ChangeHierarchy(this, () => m_ActiveSelf = value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal void AttachComponent(Component component)
		{
			component.m_GameObject = this;
			m_Components.Add(component);
			Engine.RegisterComponent(component);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return m_Transform;
			// [RequireComponent] types come first, as Unity adds them
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type0) == null)
					AddComponent(require.m_Type0);
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(component);
			if (IsLive)
				Engine.Awaken(new List<Component> { component });
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
					found.Add(c);
			}
			return found.ToArray();
		}

		public T[] GetComponents<T>() { return ToArray<T>(GetComponents(typeof(T))); }

		public Component GetComponentInChildren(Type type)
		{
			Component[] found = GetComponentsInChildren(type, false);
			return found.Length > 0 ? found[0] : null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		// This object first, then its children depth first; inactive ones only when asked.
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return ToArray<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
					found.Add(c);
			}
			foreach (Transform child in m_Transform.m_Children)
				child.gameObject.CollectInChildren(type, includeInactive, found);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; (object)t != null; t = t.parent)
			{
				Component c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		static T[] ToArray<T>(Component[] components)
		{
			T[] result = new T[components.Length];
			for (int i = 0; i < components.Length; i++)
				result[i] = (T)(object)components[i];
			return result;
		}

		// Finds an active object by name, or by path ("Parent/Child", "/Root/Child") through the hierarchy.
		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.Contains("/"))
			{
				bool fromRoot = name.StartsWith("/");
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject go in Engine.LiveGameObjects())
				{
					if (go.name != parts[0] || (fromRoot && (object)go.transform.parent != null))
						continue;
					Transform t = go.transform;
					for (int i = 1; i < parts.Length && (object)t != null; i++)
						t = t.Find(parts[i]);
					if ((object)t != null && t.gameObject.IsLive)
						return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.LiveGameObjects())
			{
				if (go.name == name)
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.LiveGameObjects())
			{
				if (go.m_Tag == tag)
					return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveGameObjects())
			{
				if (go.m_Tag == tag)
					found.Add(go);
			}
			return found.ToArray();
		}
	}
}
