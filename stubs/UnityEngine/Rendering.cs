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

		public Material sharedMaterial
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		// Nothing is culled here: visible while enabled on an active object.
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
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

		public void Render() { }
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8
	}

	public sealed class Event
	{
		public static Event current { get; set; } = new Event { type = EventType.Repaint };

		public EventType type { get; set; }
	}

	public sealed class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public sealed class GUIStyle
	{
		public int fontSize;
		public bool wordWrap;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; wordWrap = other.wordWrap; }
	}

	// Nothing is drawn; the state a script sets is kept.
	public sealed class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}

	public sealed class GUITexture : Behaviour
	{
		[SerializeField] internal Texture m_Texture;
		[SerializeField] internal Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		[SerializeField] internal Rect m_PixelInset;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public Rect pixelInset { get { return m_PixelInset; } set { m_PixelInset = value; } }
	}
}
