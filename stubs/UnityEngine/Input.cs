// Stand-in for the Unity engine: Input (pointer and keys set by the host for one frame), KeyCode and Touch.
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
			return keysDown.Contains(KeyName(key.ToString()));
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

		// Keys are told apart by name, in any case: "Escape", "G", "n", "+".
		internal static string KeyName(string name)
		{
			return name.ToLowerInvariant();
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
		Escape, G
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}
}
