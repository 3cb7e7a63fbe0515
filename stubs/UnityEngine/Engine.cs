// Stand-in for the Unity engine: Time, Screen, SleepTimeout, Debug and Gizmos.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static int frames;

		public static float deltaTime {
			get { return EngineHost.FrameTime; }
		}

		public static float time {
			get { return (float)now; }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1080 by 1920 pixels and 320 dpi, so safeArea always covers the
		/// whole screen.
		/// </summary>
		public static int width {
			get { return 1080; }
		}

		public static int height {
			get { return 1920; }
		}

		public static float dpi {
			get { return 320f; }
		}

		public static Rect safeArea {
			get { return new Rect(0f, 0f, width, height); }
		}

		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name, bool allowScaling)
		{
		}
	}
}
