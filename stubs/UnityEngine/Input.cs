// Stand-in for Unity's engine (not Unity's code): Input, fed by Host.Pointer and Host.Key (one pointer with a
// left button, the keys; no stick, no touch screen), and KeyCode, Touch, TouchPhase.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Vector3 hostPointer, pointer;
		static bool hostPressed, pressed, wasPressed;
		static HashSet<KeyCode> hostKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();

		internal static void Reset()
		{
			hostPointer = pointer = Vector3.zero;
			hostPressed = pressed = wasPressed = false;
			hostKeys.Clear();
			keys.Clear();
			prevKeys.Clear();
			Camera.Reset();
		}

		internal static void SetPointer(float x, float y, bool p) { hostPointer = new Vector3(x, y, 0f); hostPressed = p; }
		internal static void SetKey(KeyCode key, bool held)
		{
			if (held) hostKeys.Add(key);
			else hostKeys.Remove(key);
		}

		// The host's input becomes this frame's.
		internal static void BeginFrame()
		{
			pointer = hostPointer;
			wasPressed = pressed;
			pressed = hostPressed;
			prevKeys = keys;
			keys = new HashSet<KeyCode>(hostKeys);
		}

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }
		/// <summary>
		/// GetAxis ignores its name and always gives 0, and there are never any touches; Unity
		/// reads the configured axis and the touch screen.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	public enum KeyCode
	{
		Escape = 27, A = 97
	}

	public enum TouchPhase { Began = 0 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}
}
