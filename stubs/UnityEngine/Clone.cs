// Stand-in for the Unity engine: Instantiate's cloning of a GameObject tree (new instances, serialized fields and arrays, references remapped).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Tuple<Vector3, Quaternion> placement)
		{
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component)
				srcRoot = ((Component)original).gameObject;
			List<GameObject> sources = EngineHost.Tree(srcRoot);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			foreach (GameObject src in sources)
			{
				GameObject copy = new GameObject(src.name, false);
				copy.tag = src.tag;
				copy.SetActiveQuietly(src.activeSelf);
				if (src.transform is RectTransform)
					copy.MakeRectTransform();
				map[src] = copy;
				map[src.transform] = copy.transform;
				for (int i = 1; i < src.components.Count; i++)
				{
					Component c = (Component)Activator.CreateInstance(src.components[i].GetType(), true);
					copy.AttachComponent(c);
					map[src.components[i]] = c;
				}
				if (src != srcRoot)
				{
					Transform p = ((GameObject)map[src.transform.parent.gameObject]).transform;
					copy.transform.parentTransform = p;
					p.children.Add(copy.transform);
				}
			}
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			foreach (GameObject src in sources)
			{
				Transform from = src.transform, to = ((GameObject)map[src]).transform;
				to.localPosition = from.localPosition;
				to.localRotation = from.localRotation;
				to.localScale = from.localScale;
			}
			GameObject root = (GameObject)map[srcRoot];
			root.name = srcRoot.name + "(Clone)";
			root.transform.position = placement == null ? srcRoot.transform.position : placement.Item1;
			root.transform.rotation = placement == null ? srcRoot.transform.rotation : placement.Item2;
			foreach (GameObject src in sources)
				EngineHost.AddToScene((GameObject)map[src]);
			EngineHost.ActiveChanged(root, false);
			return map[original];
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					object value;
					if (TryCopy(f.GetValue(from), map, out value))
						f.SetValue(to, value);
				}
		}

		static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			// A struct is copied whole, so any Object references inside it still point into the
			// original tree, whereas Unity remaps those as well.
			if (value == null || value is string || value.GetType().IsValueType)
				return true;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
					copy = mapped;
				return true;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array a = (Array)value;
				Array c = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!TryCopy(a.GetValue(i), map, out e))
						return false;
					c.SetValue(e, i);
				}
				copy = c;
				return true;
			}
			// Lists and other class instances are not copied, so the field keeps the value the new
			// component's constructor gave it, unlike Unity, which deep-copies List<T> and
			// [Serializable] class fields.
			return false;
		}
	}
}
