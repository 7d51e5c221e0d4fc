// Plain stand-in for Unity's engine API: colliders, bounds, rays and Physics.Raycast against box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		// Slab test: the distance along the ray to the box, if the ray meets it.
		public bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			Vector3 lo = min;
			Vector3 hi = max;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = ray.origin[axis];
				float d = ray.direction[axis];
				if (Math.Abs(d) < 1E-09f)
				{
					if (o < lo[axis] || o > hi[axis])
						return false;
					continue;
				}
				float t1 = (lo[axis] - o) / d;
				float t2 = (hi[axis] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (far < Math.Max(near, 0f))
				return false;
			distance = Math.Max(near, 0f);
			return true;
		}

		public override string ToString() { return "Center: " + m_Center + ", Extents: " + m_Extents; }
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public class Collider : Component
	{
		[SerializeField] internal bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// A collider with no shape of its own is a point at its position.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	// World box: transform.position + center, size scaled by lossyScale (rotation ignored).
	public class BoxCollider : Collider
	{
		[SerializeField] internal Vector3 m_Center = Vector3.zero;
		[SerializeField] internal Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 size = Vector3.Scale(m_Size, scale);
				size = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z));
				return new Bounds(transform.position + Vector3.Scale(m_Center, scale), size);
			}
		}
	}

	public class MeshCollider : Collider
	{
	}

	public sealed class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

		// The nearest enabled collider on an active object whose layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Every hit, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Engine.FindActiveObjects(typeof(Collider)))
			{
				Collider collider = (Collider)o;
				if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				float d;
				if (collider.bounds.IntersectRay(ray, out d) && d <= distance)
					hits.Add(new RaycastHit { point = ray.GetPoint(d), normal = -ray.direction, distance = d, collider = collider });
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
	}
}
