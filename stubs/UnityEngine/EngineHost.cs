// Stand-in for the Unity engine: the host surface that loads a scene, steps frames, feeds input and dumps the screen.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<KeyValuePair<Func<bool>, Action>> callbacks = new List<KeyValuePair<Func<bool>, Action>>();
		static bool loaded;
		static bool quit;

		public static bool QuitRequested {
			get { return quit; }
		}

		public static void LoadScene(Action build)
		{
			foreach (GameObject go in scene)
				MarkDestroyed(go);
			scene.Clear();
			prefabs.Clear();
			callbacks.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Time.now = 0;
			Time.frames = 0;
			Input.Clear();
			Input.held = false;
			Input.pointer = Vector3.zero;
			GUI.drawn.Clear();
			GUI.color = Color.white;
			PlayerPrefs.Forget();
			quit = false;
			loaded = false;
			build();
			loaded = true;
			foreach (GameObject go in scene.ToArray())
				if (go.inScene && go.activeInHierarchy)
					Awaken(go);
			ProcessDestroyQueue();
		}

		public static void Frame()
		{
			Time.frames++;
			Time.now += FrameTime;
			RunCallbacks();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live)
				if (Live(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			// Behaviours enabled during the Update pass get their first Update next frame.
			foreach (MonoBehaviour b in live.FindAll(Live))
				if (Live(b))
				{
					if (!b.started)
					{
						b.started = true;
						Send(b, "Start");
					}
					// Only Start, Update and OnGUI are sent here; Unity also sends FixedUpdate and
					// LateUpdate, which scripts never receive in this stub.
					Send(b, "Update");
				}
			RunCoroutines();
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b))
					Send(b, "OnGUI");
			ProcessDestroyQueue();
			Input.Clear();
		}

		public static void Wait(float seconds)
		{
			double end = Time.now + seconds - 1e-6;
			do
				Frame();
			while (Time.now < end && !quit);
		}

		public static void Press(float x, float y)
		{
			Input.pointer = new Vector3(x, y, 0f);
			Input.held = true;
			Input.down = true;
			Frame();
		}

		public static void Move(float x, float y)
		{
			Input.pointer = new Vector3(x, y, 0f);
			Frame();
		}

		public static void Release()
		{
			Input.held = false;
			Input.up = true;
			Frame();
		}

		public static void Key(string key)
		{
			Input.keysDown.Add(Input.KeyName(key));
			Frame();
		}

		public static bool Click(string objectName)
		{
			foreach (GameObject go in scene)
			{
				Button b = go.name == objectName && go.activeInHierarchy ? go.GetComponent<Button>() : null;
				if (b != null && b.enabled)
				{
					b.onClick.Invoke();
					Frame();
					return true;
				}
			}
			return false;
		}

		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in scene)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Text && ((Text)c).enabled)
							sb.Append("Text ").Append(go.name).Append(": ").Append(((Text)c).text.Replace("\n", "\\n")).Append('\n');
			foreach (string line in GUI.drawn)
				sb.Append(line).Append('\n');
			foreach (GameObject go in scene)
			{
				Button b = go.activeInHierarchy ? go.GetComponent<Button>() : null;
				if (b != null && b.enabled)
					sb.Append("Button ").Append(go.name).Append('\n');
			}
			return sb.ToString();
		}

		public static void Later(int frames, Action a)
		{
			int due = Time.frames + Math.Max(frames, 1);
			callbacks.Add(new KeyValuePair<Func<bool>, Action>(() => Time.frames >= due, a));
		}

		public static void After(float seconds, Action a)
		{
			int after = Time.frames;
			double due = Time.now + seconds - 1e-6;
			callbacks.Add(new KeyValuePair<Func<bool>, Action>(() => Time.frames > after && Time.now >= due, a));
		}

		public static void RegisterPrefab(string name, GameObject prefab)
		{
			Transform t = prefab.transform;
			if (t.parentTransform != null)
				t.parentTransform.children.Remove(t);
			t.parentTransform = null;
			List<GameObject> tree = Tree(prefab);
			foreach (GameObject go in tree)
				go.inScene = false;
			scene.RemoveAll(tree.Contains);
			prefabs[name] = prefab;
		}

		internal static GameObject Prefab(string name)
		{
			GameObject prefab;
			return prefabs.TryGetValue(name, out prefab) ? prefab : null;
		}

		internal static List<GameObject> SceneObjects()
		{
			return scene;
		}

		internal static void AddToScene(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
		}

		static void RunCallbacks()
		{
			foreach (KeyValuePair<Func<bool>, Action> c in callbacks.ToArray())
				if (c.Key())
				{
					callbacks.Remove(c);
					try
					{
						c.Value();
					}
					catch (Exception e)
					{
						Console.WriteLine("Exception in a host callback: " + e);
					}
				}
		}

		internal static void Quit()
		{
			// No OnApplicationQuit message is sent before this teardown, unlike Unity, which sends
			// it to every behaviour when the application quits.
			TearDown(new List<GameObject>(scene));
			scene.Clear();
			coroutines.Clear();
			callbacks.Clear();
			PlayerPrefs.Save();
			quit = true;
		}
	}
}
