// Stands in for the Unity engine: UnityEngine.Object (null once destroyed, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;
		internal static List<Object> pendingDestroy = new List<Object>();

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return alive(o); }
		public static bool operator ==(Object a, Object b) { return alive(a) || alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !alive(this); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// This stub gives the short type name, unlike Unity, which writes the type with its
		/// namespace, as "name (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		// Clones the whole GameObject of the original; references into it are pointed at the copy. An inactive
		// root object stands for a prefab asset, so its clone is active.
		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			// Unlike Unity, where the clone of an inactive object is inactive too.
			copy.m_activeSelf = src.activeSelf || src.transform.parent == null;
			copy.transform.localPosition = placed ? position : src.transform.position;
			copy.transform.localRotation = placed ? rotation : src.transform.rotation;
			copy.transform.localScale = src.transform.lossyScale;
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, typeof(Component), map);
			copy.WakeTree();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name);
			g.tag = src.tag;
			g.m_activeSelf = src.activeSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null) { g.transform.m_parent = parent; parent.children.Add(g.transform); }
			foreach (var c in src.components)
				if (!(c is Transform)) map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in src.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		// Copies the fields the engine serializes: not [NonSerialized], not delegates, not System collections but List<T>.
		static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map)
		{
			// Private fields are copied whether or not they carry [SerializeField], unlike Unity's
			// Instantiate, which carries over only public and [SerializeField] fields.
			for (Type t = src.GetType(); t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsNotSerialized && Serialized(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool Serialized(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				|| (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList list)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) n.Add(CopyValue(e, map));
				return n;
			}
			var copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
			CopyFields(v, copy, typeof(object), map);
			return copy;
		}

		public static void Destroy(Object obj) { if (alive(obj) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (!alive(obj)) return;
			if (obj is GameObject g) g.Kill();
			else if (obj is Component c)
			{
				// This stub skips a Transform silently, unlike Unity, which logs an error when
				// asked to destroy one.
				if (c is Transform) return;
				if (c is MonoBehaviour mb) mb.Dying(c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// Destroys what was asked during the frame (the engine does it at the end of the frame).
		internal static void DestroyPending()
		{
			while (pendingDestroy.Count > 0)
			{
				var o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyImmediate(o);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			g.kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			var found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var g in GameObject.all.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (var c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
