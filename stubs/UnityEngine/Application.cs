// Stand-in for the Unity engine: Application, Resources and TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath {
			get {
				// Unlike Unity's fixed per-platform path, this comes from STANDIN_DATA_DIR or else
				// a folder under local application data, and it is created on every read.
				string dir = Environment.GetEnvironmentVariable("STANDIN_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static NetworkReachability internetReachability {
			// Never reports ReachableViaCarrierDataNetwork.
			get { return Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>STANDIN_OFFLINE=1: the device has no network, so web requests and ad loads fail.</summary>
		internal static bool Offline {
			get { return Environment.GetEnvironmentVariable("STANDIN_OFFLINE") == "1"; }
		}

		public static void OpenURL(string url)
		{
			// Only prints the URL; no browser or other app opens.
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineHost.Quit();
		}
	}

	public enum NetworkReachability
	{
		NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage
	{
		English, French, German, Italian, Russian, Spanish, Unknown
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		// Registered prefabs first, then Resources/<path>.* beside the game's assembly as a TextAsset.
		public static Object Load(string path, Type type)
		{
			GameObject prefab = EngineHost.Prefab(path);
			if (prefab != null && type.IsAssignableFrom(typeof(GameObject)))
				return prefab;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!type.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir))
				return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*");
			if (files.Length == 0)
				return null;
			TextAsset asset = new TextAsset(File.ReadAllText(files[0]));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	public sealed class TextAsset : Object
	{
		readonly string content;

		public TextAsset(string text)
		{
			content = text;
		}

		public string text {
			get { return content; }
		}
	}
}
