// Plain stand-in for Unity's engine API: how Object.Instantiate copies an object tree and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const int MaxDepth = 7;

		// Copies the GameObject tree (of a GameObject, or of a Component's object); other objects are copied shallowly.
		public static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original as GameObject;
			if ((object)root == null && original is Component)
				root = ((Component)original).gameObject;
			if ((object)root == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> originals = new List<Component>();
			GameObject rootCopy = CopyTree(root, null, map, originals);
			foreach (Component c in originals)
			{
				if (!(c is Transform))
					CopyFields(c, map[c], c.GetType(), typeof(Component), map, 0);
			}
			rootCopy.name = root.name + "(Clone)";
			if (placed)
			{
				rootCopy.transform.position = position;
				rootCopy.transform.rotation = rotation;
			}

			// messages only once the whole tree is built
			List<Component> woken = new List<Component>();
			foreach (GameObject g in Engine.Subtree(rootCopy))
			{
				if (g.IsLive)
					woken.AddRange(g.m_Components);
			}
			Engine.Awaken(woken);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> originals)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;

			Transform t = copy.transform;
			t.m_LocalPosition = source.transform.m_LocalPosition;
			t.m_LocalRotation = source.transform.m_LocalRotation;
			t.m_LocalScale = source.transform.m_LocalScale;
			if ((object)parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}

			foreach (Component c in source.m_Components)
			{
				originals.Add(c);
				if (c is Transform)
				{
					map[c] = t;
					continue;
				}
				Component componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.AttachComponent(componentCopy);
				map[c] = componentCopy;
			}
			foreach (Transform child in source.transform.m_Children)
				CopyTree(child.gameObject, t, map, originals);
			return copy;
		}

		// Public and [SerializeField] fields of the type and its bases, down to (not including) 'stop'.
		static void CopyFields(object source, object target, Type type, Type stop, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					if (!IsSerializable(f.FieldType, true))
						continue;
					f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, depth));
				}
			}
		}

		// Unity's serialization rules, plainly: primitives, enums, strings, object references,
		// [Serializable] classes and structs, and one-level arrays and Lists of those.
		static bool IsSerializable(Type type, bool allowCollection)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return allowCollection && type.GetArrayRank() == 1 && IsSerializable(type.GetElementType(), false);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollection && IsSerializable(type.GetGenericArguments()[0], false);
			if (type.IsAbstract || type.IsInterface || type.IsGenericType || typeof(Delegate).IsAssignableFrom(type))
				return false;
			if (type.Namespace != null && type.Namespace.StartsWith("System"))
				return false;
			return type.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (type.IsPrimitive || type.IsEnum)
				return value;
			if (type == typeof(string))
				return value ?? "";
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object reference = value as Object;
				Object copy;
				if ((object)reference != null && map.TryGetValue(reference, out copy))
					return copy;
				return value;
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				Array source = value as Array;
				Array array = Array.CreateInstance(element, source == null ? 0 : source.Length);
				for (int i = 0; i < array.Length; i++)
					array.SetValue(CopyValue(source.GetValue(i), element, map, depth), i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				if (value != null)
				{
					foreach (object item in (IList)value)
						list.Add(CopyValue(item, element, map, depth));
				}
				return list;
			}
			// a [Serializable] class or struct is copied by value, as Unity serializes it inline
			if (depth >= MaxDepth)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			object result = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			if (value != null)
				CopyFields(value, result, type, typeof(object), map, depth + 1);
			return result;
		}
	}
}
