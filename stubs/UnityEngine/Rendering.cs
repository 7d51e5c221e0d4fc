// Plain stand-in for Unity's engine API: renderers, Camera (one plain orthographic mapping), GUI and Event (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		[SerializeField] internal Material m_Material;
		bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// As in Unity, the first use of material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!m_Instanced)
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material(Shader.Find("Diffuse"));
					m_Instanced = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_Instanced = true;
			}
		}

		// Visible while enabled on an active object whose position lies in the main camera's view.
		public bool isVisible
		{
			get
			{
				Camera camera = Camera.main;
				if (!m_Enabled || !gameObject.activeInHierarchy || camera == null)
					return false;
				Vector3 screen = camera.WorldToScreenPoint(transform.position);
				return screen.x >= 0f && screen.x <= Screen.width && screen.y >= 0f && screen.y <= Screen.height;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	// Every camera maps the screen with one plain orthographic view along +z:
	// ppu = Screen.height / (2 * orthographicSize), centred on the camera's position.
	public sealed class Camera : Behaviour
	{
		[SerializeField] internal float m_OrthographicSize = 5f;
		[SerializeField] internal bool m_Orthographic = true;
		[SerializeField] internal float m_Depth;
		[SerializeField] internal int m_CullingMask = -1;
		[SerializeField] internal RenderTexture m_TargetTexture;

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera camera in allCameras)
				{
					if (camera.CompareTag("MainCamera"))
						return camera;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Object o in Engine.FindActiveObjects(typeof(Camera)))
				{
					if (((Camera)o).enabled)
						cameras.Add((Camera)o);
				}
				return cameras.ToArray();
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2f * m_OrthographicSize); } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float ppu = PixelsPerUnit;
			return transform.position + new Vector3((position.x - Screen.width / 2f) / ppu, (position.y - Screen.height / 2f) / ppu, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float ppu = PixelsPerUnit;
			Vector3 d = position - transform.position;
			return new Vector3(d.x * ppu + Screen.width / 2f, d.y * ppu + Screen.height / 2f, d.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
		}
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleToFit = 2
	}

	public enum EventType
	{
		Repaint = 7
	}

	public sealed class Event
	{
		public static Event current { get; set; } = new Event { type = EventType.Repaint };

		public EventType type { get; set; }
	}

	// Nothing is drawn; the state a script sets is kept.
	public sealed class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
	}
}
