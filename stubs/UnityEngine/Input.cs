// Plain stand-in for Unity's engine API: Input as the host (EngineHost) sets it, with Touch, TouchPhase and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27,
		X = 120,
		LeftControl = 306,
		LeftAlt = 308
	}

	// Button and key edges (Down/Up) hold for the first frame after the state changed.
	public sealed class Input
	{
		static Vector3 s_MousePosition;
		static bool s_Mouse;
		static bool s_MouseBefore;
		static bool s_MouseDown;
		static bool s_MouseUp;
		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysBefore = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }

		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }

		internal static void SetMouse(Vector3 position, bool leftButtonDown)
		{
			s_MousePosition = position;
			s_Mouse = leftButtonDown;
		}

		// Called at the start of each frame: the edges against the state of the frame before.
		internal static void BeginFrame()
		{
			s_MouseDown = s_Mouse && !s_MouseBefore;
			s_MouseUp = !s_Mouse && s_MouseBefore;
			s_MouseBefore = s_Mouse;
			s_KeysDown = new HashSet<KeyCode>(s_Keys);
			s_KeysDown.ExceptWith(s_KeysBefore);
			s_KeysUp = new HashSet<KeyCode>(s_KeysBefore);
			s_KeysUp.ExceptWith(s_Keys);
			s_KeysBefore = new HashSet<KeyCode>(s_Keys);
		}

		internal static void Reset()
		{
			s_MousePosition = Vector3.zero;
			s_Mouse = s_MouseBefore = s_MouseDown = s_MouseUp = false;
			s_Keys.Clear();
			s_KeysBefore.Clear();
			s_KeysDown.Clear();
			s_KeysUp.Clear();
			s_Touches = new Touch[0];
		}
	}
}
