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
		public static float GetAxis(string axisName) { return 0f; }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}
}
