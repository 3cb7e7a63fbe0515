// Stand-in for the Unity engine: the lifecycle messages, activation, destruction and coroutines behind EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();

		static MethodInfo Message(Type type, string name)
		{
			Dictionary<string, MethodInfo> known;
			if (!messages.TryGetValue(type, out known))
				messages[type] = known = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (known.TryGetValue(name, out m))
				return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			known[name] = m;
			return m;
		}

		static void Send(MonoBehaviour b, string name)
		{
			MethodInfo m = Message(b.GetType(), name);
			if (m == null)
				return;
			try
			{
				IEnumerator routine = m.Invoke(b, null) as IEnumerator;
				if (routine != null)
					StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in scene)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						all.Add((MonoBehaviour)c);
			return all;
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			AddTree(root, all);
			return all;
		}

		static void AddTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
				AddTree(child.gameObject, all);
		}

		static void Awaken(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.onEnableCalled = true;
				Send(b, "OnEnable");
			}
		}

		static void Awaken(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && go.activeInHierarchy)
					Awaken((MonoBehaviour)c);
		}

		static void Disable(MonoBehaviour b)
		{
			StopCoroutines(b, null);
			if (b.onEnableCalled)
			{
				b.onEnableCalled = false;
				Send(b, "OnDisable");
			}
		}

		internal static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			Awaken(go);
			foreach (Transform child in go.transform.children.ToArray())
				ActivateTree(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (!loaded || !go.inScene || was == go.activeInHierarchy)
				return;
			if (!was)
				ActivateTree(go);
			else
				foreach (GameObject o in Tree(go))
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour)
							Disable((MonoBehaviour)c);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !loaded || !b.gameObject.inScene || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				Awaken(mb);
			else if (mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Send(mb, "OnDisable");
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && loaded && c.gameObject.inScene && c.gameObject.activeInHierarchy)
				Awaken(b);
		}

		internal static void DestroyLater(Object o)
		{
			if (!destroyQueue.Contains(o))
				destroyQueue.Add(o);
		}

		static void ProcessDestroyQueue()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			// A Transform component falls through every branch, so destroying one does nothing and
			// logs nothing here; Unity also keeps it but reports an error saying to destroy the
			// game object instead.
			if (go != null)
			{
				List<GameObject> tree = Tree(go);
				TearDown(tree);
				Transform t = go.transform;
				if (t.parentTransform != null)
					t.parentTransform.children.Remove(t);
				scene.RemoveAll(tree.Contains);
			}
			else if (comp != null && !(comp is Transform))
			{
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null)
				{
					Disable(b);
					if (b.awoken)
						Send(b, "OnDestroy");
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else if (comp == null)
				o.destroyed = true;
		}

		// OnDisable to every behaviour of the objects, then OnDestroy to those that woke; then they count as destroyed.
		static void TearDown(List<GameObject> objects)
		{
			foreach (GameObject g in objects)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour)
						Disable((MonoBehaviour)c);
			foreach (GameObject g in objects)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
						Send((MonoBehaviour)c, "OnDestroy");
			foreach (GameObject g in objects)
				MarkDestroyed(g);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			go.inScene = false;
			foreach (Component c in go.components)
				c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (!b.gameObject.activeInHierarchy)
			{
				Console.WriteLine("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(b, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour b, Coroutine which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == b && (which == null || which == c))
				{
					c.done = true;
					coroutines.Remove(c);
				}
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
				more = false;
			}
			if (c.done)
				return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (Coroutine w in coroutines.ToArray())
					if (w.waitFor == c && !w.done)
						Step(w);
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator)
				y = StartCoroutine(c.owner, (IEnumerator)y);
			c.waitFor = y;
			c.yieldFrame = Time.frames;
			if (y is WaitForSeconds)
				c.resumeTime = Time.now + ((WaitForSeconds)y).seconds - 1e-6;
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is Coroutine)
				return ((Coroutine)c.waitFor).done;
			if (c.waitFor is WWW)
				return ((WWW)c.waitFor).isDone;
			if (Time.frames <= c.yieldFrame)
				return false;
			return !(c.waitFor is WaitForSeconds) || Time.now >= c.resumeTime;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c))
					Step(c);
		}
	}
}
