// Plain stand-in for Unity's engine API: the base Object with Unity's null rule, Destroy, Instantiate and the finders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal int m_InstanceID;
		internal int m_Generation;
		internal bool m_Destroyed;
		string m_Name = "";

		public Object()
		{
			m_InstanceID = Engine.NextInstanceID();
			m_Generation = Engine.Generation;
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		// alive: not destroyed and not dropped by EngineHost.Reset
		internal bool IsAlive { get { return !m_Destroyed && m_Generation == Engine.Generation; } }

		// Unity's rule: a destroyed object compares equal to null.
		static bool CompareBaseObjects(Object a, Object b)
		{
			bool aNull = (object)a == null;
			bool bNull = (object)b == null;
			if (aNull && bNull)
				return true;
			if (bNull)
				return !a.IsAlive;
			if (aNull)
				return !b.IsAlive;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) { return CompareBaseObjects(a, b); }
		public static bool operator !=(Object a, Object b) { return !CompareBaseObjects(a, b); }
		public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
				return false;
			return CompareBaseObjects(this, o);
		}

		public override int GetHashCode() { return m_InstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = Engine.NextInstanceID();
			copy.m_Generation = Engine.Generation;
			copy.m_Destroyed = false;
			return copy;
		}

		// Destroy waits for the end of the frame when called inside a frame; outside one it is at once.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, true, position, rotation);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		// The array's element type is the type asked for, so a cast to that type's array works.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Engine.FindActiveObjects(type);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }
	}
}
