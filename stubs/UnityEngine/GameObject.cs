// Stand-in for the Unity engine: GameObject, its component list, tags and activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		bool active = true;
		string objectTag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			AttachComponent(new Transform());
			if (addToScene)
				EngineHost.AddToScene(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public string tag {
			get { return objectTag; }
			set { objectTag = value; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				if (!active || destroyed)
					return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			bool was = activeInHierarchy;
			active = value;
			EngineHost.ActiveChanged(this, was);
		}

		internal void SetActiveQuietly(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
				return transform;
			if (type == typeof(RectTransform))
				return MakeRectTransform();
			if (typeof(UI.Graphic).IsAssignableFrom(type) || type == typeof(Canvas))
				MakeRectTransform();
			// DisallowMultipleComponent is not checked here, so a second copy is added; Unity
			// refuses it.
			Component c = (Component)Activator.CreateInstance(type, true);
			AttachComponent(c);
			if (c is ParticleSystem && GetComponent<Renderer>() == null)
				AttachComponent(new ParticleSystemRenderer());
			EngineHost.ComponentAdded(c);
			return c;
		}

		internal void AttachComponent(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		internal RectTransform MakeRectTransform()
		{
			RectTransform rt = transform as RectTransform;
			if (rt != null)
				return rt;
			rt = new RectTransform();
			rt.owner = this;
			rt.TakeOver(transform);
			components[0] = rt;
			return rt;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag string is accepted, and an unknown one just matches nothing; Unity throws
			// for a tag not defined in the project, and so does its tag setter.
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.objectTag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.objectTag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}
}
