// Stand-in for the Unity engine: Input (pointer and keys set by the host for one frame), KeyCode and Touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 pointer;
		internal static bool held, down, up;
		internal static readonly HashSet<string> keysDown = new HashSet<string>();

		public static Vector3 mousePosition {
			get { return pointer; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(KeyName(key));
		}

		public static bool GetKeyDown(string name)
		{
			return keysDown.Contains(KeyName(name));
		}

		// A key goes down and up within the host's frame.
		public static bool GetKeyUp(KeyCode key)
		{
			return GetKeyDown(key);
		}

		public static Touch[] touches {
			get { return new Touch[0]; }
		}

		internal static string KeyName(string name)
		{
			if (name.Length == 1)
				return name.ToLowerInvariant();
			KeyCode k;
			if (Enum.TryParse(name, true, out k))
				return KeyName(k);
			return name.ToLowerInvariant();
		}

		internal static string KeyName(KeyCode key)
		{
			if (key >= KeyCode.A && key <= KeyCode.Z)
				return ((char)('a' + (key - KeyCode.A))).ToString();
			if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
				return ((char)('0' + (key - KeyCode.Alpha0))).ToString();
			switch (key)
			{
			case KeyCode.Plus: return "+";
			case KeyCode.Minus: return "-";
			case KeyCode.Period: return ".";
			case KeyCode.Comma: return ",";
			default: return key.ToString().ToLowerInvariant();
			}
		}

		internal static void Clear()
		{
			down = false;
			up = false;
			keysDown.Clear();
		}
	}

	public enum KeyCode
	{
		None, Escape, Space, Return, Backspace, Plus, Minus, Period, Comma,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}
}
