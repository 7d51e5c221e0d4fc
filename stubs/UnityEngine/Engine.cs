// Plain stand-in for Unity's engine API: the engine's inner loop (object lists, messages, frame order, invokes, coroutines, destroys, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		public const float Step = 1f / 30f;

		class InvokeEntry
		{
			public MonoBehaviour m_Target;
			public string m_MethodName;
			public float m_Due;
			public float m_Rate;
		}

		class PendingDestroy
		{
			public Object m_Object;
			public float m_Due;
		}

		public static int Generation;
		static int s_NextInstanceID;

		static List<GameObject> s_GameObjects = new List<GameObject>();
		static List<Component> s_Components = new List<Component>();
		static List<Component> s_PendingAwake = new List<Component>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
		static Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		public static bool InFrame;
		static int s_BuildDepth;
		static string s_PendingLevel;
		public static List<string> SceneNames = new List<string>();
		public static Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

		public static int NextInstanceID() { return ++s_NextInstanceID; }

		public static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }
		public static void RegisterComponent(Component c) { s_Components.Add(c); }

		// Drops every object and all engine state (EngineHost.Reset).
		public static void Reset()
		{
			Generation++;
			s_GameObjects.Clear();
			s_Components.Clear();
			s_PendingAwake.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_PendingDestroys.Clear();
			InFrame = false;
			s_BuildDepth = 0;
			s_PendingLevel = null;
			SceneNames.Clear();
			SceneBuilders.Clear();
		}

		public static List<GameObject> LiveGameObjects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in s_GameObjects)
			{
				if (go.IsLive)
					live.Add(go);
			}
			return live;
		}

		public static List<Object> FindActiveObjects(Type type)
		{
			List<Object> found = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				foreach (GameObject go in LiveGameObjects())
					found.Add(go);
			}
			foreach (Component c in s_Components)
			{
				if (type.IsInstanceOfType(c) && c.IsAlive && c.gameObject.IsLive)
					found.Add(c);
			}
			return found;
		}

		// ---- messages ----

		// Methods of that name declared on the script's own class or its bases, private ones too.
		static MethodInfo[] FindMethods(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] methods;
			if (s_Methods.TryGetValue(key, out methods))
				return methods;
			List<MethodInfo> found = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found.Count == 0; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition)
						found.Add(m);
				}
			}
			methods = found.ToArray();
			s_Methods[key] = methods;
			return methods;
		}

		static MethodInfo PickMethod(Type type, string name, int argCount)
		{
			MethodInfo noArgs = null;
			foreach (MethodInfo m in FindMethods(type, name))
			{
				int count = m.GetParameters().Length;
				if (count == argCount)
					return m;
				if (count == 0)
					noArgs = m;
			}
			return noArgs;
		}

		// Sends a message by name; a method returning IEnumerator starts as a coroutine. Exceptions are logged, as Unity does.
		public static bool Send(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo m = PickMethod(target.GetType(), name, args.Length);
			if (m == null)
				return false;
			Call(target, m, m.GetParameters().Length == 0 ? null : args);
			return true;
		}

		static void Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			object result = null;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(target, routine, null);
		}

		// ---- awake, enable, disable ----

		// Awake (once) and OnEnable for components whose object is live. Inside a Build this waits until the build returns.
		public static void Awaken(List<Component> components)
		{
			if (s_BuildDepth > 0)
			{
				s_PendingAwake.AddRange(components);
				return;
			}
			foreach (Component c in components)
			{
				if (!c.IsAlive || !c.m_GameObject.IsLive)
					continue;
				if (!c.m_Awoken)
				{
					c.m_Awoken = true;
					c.EngineAwake();
				}
				if (c.IsAlive && c.m_GameObject.IsLive && c.IsEnabled)
					SendEnable(c);
			}
		}

		public static void SendEnable(Component c)
		{
			if (c.m_EnableSent)
				return;
			c.m_EnableSent = true;
			c.EngineEnable();
		}

		public static void SendDisable(Component c)
		{
			if (!c.m_EnableSent)
				return;
			c.m_EnableSent = false;
			c.EngineDisable();
		}

		public static void Build(Action build)
		{
			s_BuildDepth++;
			try
			{
				build();
			}
			finally
			{
				s_BuildDepth--;
			}
			if (s_BuildDepth == 0)
			{
				List<Component> pending = new List<Component>(s_PendingAwake);
				s_PendingAwake.Clear();
				Awaken(pending);
			}
		}

		static void CollectSubtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.m_Children)
				CollectSubtree(child.gameObject, list);
		}

		public static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			CollectSubtree(go, list);
			return list;
		}

		// Runs a change of active flag or parent, then sends OnDisable / Awake+OnEnable to the objects whose live state changed.
		public static void ChangeHierarchy(GameObject go, Action change)
		{
			HashSet<GameObject> before = new HashSet<GameObject>();
			foreach (GameObject g in Subtree(go))
			{
				if (g.IsLive)
					before.Add(g);
			}
			change();
			List<Component> woken = new List<Component>();
			foreach (GameObject g in Subtree(go))
			{
				bool live = g.IsLive;
				if (before.Contains(g) && !live)
				{
					foreach (Component c in g.m_Components.ToArray())
						SendDisable(c);
					StopCoroutinesOf(g);
				}
				else if (!before.Contains(g) && live)
				{
					woken.AddRange(g.m_Components);
				}
			}
			if (woken.Count > 0)
				Awaken(woken);
		}

		// ---- destroy ----

		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
				return;
			if (t > 0f)
				s_PendingDestroys.Add(new PendingDestroy { m_Object = obj, m_Due = Time.s_Time + t });
			else if (InFrame)
				s_PendingDestroys.Add(new PendingDestroy { m_Object = obj, m_Due = float.MinValue });
			else
				DestroyNow(obj);
		}

		static void ProcessDestroys()
		{
			while (true)
			{
				PendingDestroy due = null;
				foreach (PendingDestroy p in s_PendingDestroys)
				{
					if (p.m_Due <= Time.s_Time)
					{
						due = p;
						break;
					}
				}
				if (due == null)
					return;
				s_PendingDestroys.Remove(due);
				DestroyNow(due.m_Object);
			}
		}

		public static void DestroyNow(Object obj) { DestroyNow(obj, false); }

		public static void DestroyNow(Object obj, bool allowDestroyingAssets)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if ((object)go != null || (object)component != null)
			{
				GameObject owner = (object)go != null ? go : component.m_GameObject;
				if (!owner.InScene && !allowDestroyingAssets)
				{
					Debug.LogError("Destroying assets is not permitted to avoid data loss.");
					return;
				}
				if ((object)go != null)
					DestroyGameObject(go);
				else if (component is Transform)
					Debug.LogError("Can't destroy Transform component of '" + owner.name + "'.");
				else
					DestroyComponent(component);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_BeingDestroyed)
				return;
			List<GameObject> subtree = Subtree(go);
			foreach (GameObject g in subtree)
				g.m_BeingDestroyed = true;
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.m_Components.ToArray())
					SendDisable(c);
			}
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Awoken && !c.m_Destroyed)
						c.EngineDestroy();
				}
			}
			Transform parent = go.transform.m_Parent;
			if ((object)parent != null)
			{
				parent.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
			}
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.m_Components)
					Forget(c);
				g.m_Destroyed = true;
				s_GameObjects.Remove(g);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed)
				return;
			SendDisable(c);
			if (c.m_Awoken)
				c.EngineDestroy();
			c.m_GameObject.m_Components.Remove(c);
			Forget(c);
		}

		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			s_Components.Remove(c);
			s_Invokes.RemoveAll(i => (object)i.m_Target == c);
			foreach (Coroutine co in s_Coroutines)
			{
				if ((object)co.m_Owner == c)
					co.m_Stopped = true;
			}
			s_Coroutines.RemoveAll(co => co.m_Stopped);
		}

		// ---- invokes ----

		public static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
		{
			s_Invokes.Add(new InvokeEntry { m_Target = target, m_MethodName = methodName, m_Due = Time.s_Time + time, m_Rate = repeatRate });
		}

		public static void CancelInvoke(MonoBehaviour target, string methodName)
		{
			s_Invokes.RemoveAll(i => (object)i.m_Target == target && (methodName == null || i.m_MethodName == methodName));
		}

		// Due invokes fire in the order they fall due; a repeating one fires at most once a frame.
		static void RunInvokes()
		{
			List<InvokeEntry> due = s_Invokes.FindAll(i => i.m_Due <= Time.s_Time);
			due.Sort((a, b) => a.m_Due.CompareTo(b.m_Due));
			foreach (InvokeEntry entry in due)
			{
				if (!s_Invokes.Contains(entry))
					continue;
				if (!entry.m_Target.IsAlive)
				{
					s_Invokes.Remove(entry);
					continue;
				}
				if (entry.m_Rate < 0f)
					s_Invokes.Remove(entry);
				else
					entry.m_Due = entry.m_Rate > 0f ? entry.m_Due + entry.m_Rate : Time.s_Time + Step / 2f;
				if (!Send(entry.m_Target, entry.m_MethodName))
					Debug.LogError("Trying to Invoke method: " + entry.m_Target.GetType().Name + "." + entry.m_MethodName + " couldn't be called.");
			}
		}

		// ---- coroutines ----

		public static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool moved = false;
			try
			{
				moved = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			if (!moved || co.m_Stopped)
			{
				co.m_Done = true;
				s_Coroutines.Remove(co);
				return;
			}
			object yielded = co.m_Routine.Current;
			co.m_YieldFrame = Time.s_FrameCount;
			WaitForSeconds wait = yielded as WaitForSeconds;
			if (wait != null)
				co.m_ResumeTime = Time.s_Time + wait.m_Seconds;
			if (yielded is IEnumerator)
				yielded = StartCoroutine(co.m_Owner, (IEnumerator)yielded, null);
			co.m_Waiting = yielded;
		}

		static bool CanResume(Coroutine co)
		{
			object waiting = co.m_Waiting;
			if (waiting is WaitForEndOfFrame)
				return false;
			if (waiting is Coroutine)
				return ((Coroutine)waiting).m_Done || ((Coroutine)waiting).m_Stopped;
			if (co.m_YieldFrame >= Time.s_FrameCount)
				return false;
			if (waiting is WaitForSeconds)
				return Time.s_Time >= co.m_ResumeTime;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Stopped)
					continue;
				if (!co.m_Owner.IsAlive)
				{
					co.m_Stopped = true;
					continue;
				}
				if (endOfFrame ? co.m_Waiting is WaitForEndOfFrame : CanResume(co))
					Advance(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Stopped);
		}

		// Deactivating an object stops its coroutines, as in Unity.
		static void StopCoroutinesOf(GameObject go)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if ((object)co.m_Owner.m_GameObject == go)
					co.m_Stopped = true;
			}
			s_Coroutines.RemoveAll(co => co.m_Stopped);
		}

		// ---- the frame ----

		public static void Frame()
		{
			Time.s_FrameCount++;
			Time.s_DeltaTime = Step * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			Time.s_Realtime += Step;
			Input.BeginFrame();
			InFrame = true;
			try
			{
				RunInvokes();
				// Every behaviour not started yet gets Start before any Update of the frame
				Component[] components = s_Components.ToArray();
				foreach (Component c in components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && !mb.m_Started && IsRunning(mb))
					{
						mb.m_Started = true;
						Send(mb, "Start");
					}
				}
				foreach (Component c in components)
				{
					if (!IsRunning(c))
						continue;
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null)
						c.EngineUpdate();
					else if (mb.m_Started)
						Send(mb, "Update");
				}
				RunCoroutines(false);
				foreach (Component c in s_Components.ToArray())
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).m_Started && IsRunning(c))
						Send((MonoBehaviour)c, "LateUpdate");
				}
				Event.current = new Event { type = EventType.Repaint };
				foreach (Component c in s_Components.ToArray())
				{
					if (c is MonoBehaviour && IsRunning(c))
						Send((MonoBehaviour)c, "OnGUI");
				}
				RunCoroutines(true);
			}
			finally
			{
				InFrame = false;
			}
			ProcessDestroys();
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				DoLoadLevel(level);
			}
		}

		static bool IsRunning(Component c)
		{
			return c.IsAlive && c.m_Awoken && c.IsEnabled && c.m_GameObject.IsLive;
		}

		// ---- levels ----

		public static int SceneIndex(string name)
		{
			int index = SceneNames.IndexOf(name);
			if (index < 0)
			{
				SceneNames.Add(name);
				index = SceneNames.Count - 1;
			}
			return index;
		}

		public static void LoadLevel(string name)
		{
			if (InFrame)
				s_PendingLevel = name;
			else
				DoLoadLevel(name);
		}

		// Destroys everything not kept by DontDestroyOnLoad, builds the scene, then sends OnLevelWasLoaded.
		static void DoLoadLevel(string name)
		{
			int index = SceneIndex(name);
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.IsAlive && go.InScene && (object)go.transform.parent == null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
			}
			Application.s_LoadedLevelName = name;
			Application.s_LoadedLevel = index;
			Time.s_LevelLoadTime = Time.s_Time;
			Action builder;
			if (SceneBuilders.TryGetValue(name, out builder) && builder != null)
				Build(builder);
			else
				Debug.Log("No builder for scene " + name + ": an empty scene.");
			foreach (Component c in s_Components.ToArray())
			{
				if (c is MonoBehaviour && c.IsAlive && c.m_Awoken && c.m_GameObject.IsLive)
					Send((MonoBehaviour)c, "OnLevelWasLoaded", index);
			}
		}

		public static void SendToAll(string message, params object[] args)
		{
			foreach (Component c in s_Components.ToArray())
			{
				if (c is MonoBehaviour && c.IsAlive && c.m_Awoken && c.m_GameObject.IsLive)
					Send((MonoBehaviour)c, message, args);
			}
		}
	}
}
