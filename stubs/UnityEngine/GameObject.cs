// Stands in for the Unity engine: GameObject, a node of the scene with its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool m_activeSelf = true, kept;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = (Transform)Attach(new Transform());
			all.Add(this);
		}

		/// <summary>
		/// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy { get { return m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (!was && activeInHierarchy) WakeTree(true);
			if (was && !activeInHierarchy) Sleep();
		}

		public void SetActiveRecursively(bool state)
		{
			if (state) SetActive(true);
			foreach (var child in m_transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
			if (!state) SetActive(false);
		}

		// Awake (then OnEnable and Main) for the behaviours of an object that is now active, and of its active children;
		// when the object was turned on, OnEnable again for those that woke before.
		internal void WakeTree(bool turnedOn = false)
		{
			if (destroyed || !activeInHierarchy) return;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					if (!mb.awoken) mb.Wake();
					else if (turnedOn && mb.enabled) mb.Call("OnEnable");
				}
			foreach (var child in m_transform.children.ToArray()) child.gameObject.WakeTree(turnedOn);
		}

		// The object went inactive: its behaviours are disabled and their coroutines end.
		void Sleep()
		{
			foreach (var c in components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) mb.Disable();
			foreach (var child in m_transform.children.ToArray()) if (child.gameObject.m_activeSelf) child.gameObject.Sleep();
		}

		internal void Kill()
		{
			bool wasActive = activeInHierarchy;
			foreach (var child in m_transform.children.ToArray()) child.gameObject.Kill();
			foreach (var c in components.ToArray()) if (c is MonoBehaviour mb) mb.Dying(wasActive);
			foreach (var c in components) c.destroyed = true;
			if (m_transform.parent != null) m_transform.parent.children.Remove(m_transform);
			all.Remove(this);
			destroyed = true;
		}

		internal Component Attach(Component c)
		{
			c.m_gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) MonoBehaviour.all.Add(mb);
			return c;
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (var g in all) if (g.activeInHierarchy && PathMatches(g.transform, path, path.Length - 1)) return g;
			return null;
		}

		static bool PathMatches(Transform t, string[] path, int i)
		{
			if (t.name != path[i]) return false;
			if (i == 0) return true;
			if (i == 1 && path[0] == "") return t.parent == null;
			return t.parent != null && PathMatches(t.parent, path, i - 1);
		}

		public Component AddComponent(Type type)
		{
			var c = Attach((Component)Activator.CreateInstance(type, true));
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in components)
				for (Type t = c.GetType(); t != null && !c.destroyed; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			var found = new List<T>();
			foreach (var c in components) if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		// Calls the method of that name, public or private, on every script of an active object.
		public void SendMessage(string methodName) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

		void Send(string methodName, object value, bool hasValue)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && MonoBehaviour.Method(mb.GetType(), methodName) != null)
				{
					received = true;
					mb.Call(methodName, value);
				}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
