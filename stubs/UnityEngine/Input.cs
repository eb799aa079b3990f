// Stand-in for the Unity engine: Input as the host sets it (mouse, touches, keys, acceleration), and
// the OnMouse* messages sent to the 2D collider under the pointer through Camera.main.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static readonly bool[] held = new bool[3];
		private static readonly bool[] wasHeld = new bool[3];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> prevKeys = new HashSet<KeyCode>();
		internal static readonly List<Touch> touchList = new List<Touch>();
		private static GameObject hovered;
		private static GameObject pressed;

		public static Vector3 mousePosition { get { return mouse; } }
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static Touch GetTouch(int index) { return touchList[index]; }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return held[button] && !wasHeld[button]; }
		public static bool GetMouseButtonUp(int button) { return !held[button] && wasHeld[button]; }

		/// <summary>The default axes: Fire1, Fire2 and Fire3 are the three mouse buttons.</summary>
		private static int Button(string name)
		{
			// Only the three mouse buttons answer for Fire1 to Fire3, and any other name, such as
			// Jump, throws. Unity's default input settings also bind these three to keys and
			// define further buttons.
			switch (name)
			{
				case "Fire1": return 0;
				case "Fire2": return 1;
				case "Fire3": return 2;
			}
			throw new System.ArgumentException("Input Button " + name + " is not setup.");
		}

		public static bool GetButton(string name) { return GetMouseButton(Button(name)); }
		public static bool GetButtonDown(string name) { return GetMouseButtonDown(Button(name)); }
		public static bool GetButtonUp(string name) { return GetMouseButtonUp(Button(name)); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && prevKeys.Contains(key); }

		public static bool GetKeyUp(string name)
		{
			KeyCode key;
			// An unknown or unparsable name gives false, and only KeyCode member names parse, so
			// "up" does not mean UpArrow. Unity instead reads its own key names, such as "space"
			// or "up", and throws an ArgumentException for a name it does not know.
			return System.Enum.TryParse(name, true, out key) && GetKeyUp(key);
		}

		internal static void BeginFrame() { }

		internal static void EndFrame()
		{
			for (int i = 0; i < held.Length; i++) wasHeld[i] = held[i];
			prevKeys.Clear();
			prevKeys.UnionWith(keys);
			// A touch reported as Began moves on to Stationary, and an ended one is gone, next frame.
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch t = touchList[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touchList.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				touchList[i] = t;
			}
		}

		internal static void Reset()
		{
			mouse = Vector3.zero;
			for (int i = 0; i < held.Length; i++) { held[i] = false; wasHeld[i] = false; }
			keys.Clear();
			prevKeys.Clear();
			touchList.Clear();
			acceleration = Vector3.zero;
			hovered = null;
			pressed = null;
		}

		private static GameObject Pick()
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Collider2D hit = Physics2D.TopmostAt(cam.ScreenToWorldPoint(mouse));
			return hit != null ? hit.gameObject : null;
		}

		private static void Send(GameObject go, string message)
		{
			if (go != null && go.activeInHierarchy) Messages.Send(go, message, null);
		}

		internal static void SendMouseEvents()
		{
			GameObject over = Pick();
			if (over != hovered)
			{
				if (hovered) Send(hovered, "OnMouseExit");
				hovered = over;
				Send(over, "OnMouseEnter");
			}
			Send(over, "OnMouseOver");
			if (GetMouseButtonDown(0))
			{
				pressed = over;
				Send(pressed, "OnMouseDown");
			}
			else if (GetMouseButton(0) && pressed)
			{
				Send(pressed, "OnMouseDrag");
			}
			if (GetMouseButtonUp(0) && pressed)
			{
				GameObject was = pressed;
				pressed = null;
				Send(was, "OnMouseUp");
				if (over == was) Send(was, "OnMouseUpAsButton");
			}
		}
	}
}
