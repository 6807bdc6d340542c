// Stand-in for Unity's Input, fed by the host, with Touch, TouchPhase and KeyCode; a press is one finger, also reported as the mouse, as on Android.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, was, next;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

		public static int touchCount { get { return held || was ? 1 : 0; } }

		/// <summary>
		/// The index is ignored, where Unity throws for an index at or past touchCount; the phase
		/// is never Moved or Canceled, however the position changes.
		/// </summary>
		public static Touch GetTouch(int index)
		{
			Touch finger = new Touch();
			finger.phase = !held ? TouchPhase.Ended : was ? TouchPhase.Stationary : TouchPhase.Began;
			finger.position = mousePosition;
			return finger;
		}

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !was; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && was; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void SetMouseButton(bool held) { next = held; }
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void Next()
		{
			was = held;
			held = next;
			keys.Clear();
			keys.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Clear()
		{
			held = was = next = false;
			keys.Clear();
			pressed.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
