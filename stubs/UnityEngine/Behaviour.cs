// Stands in for the Unity engine: Behaviour and MonoBehaviour, whose messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled && !value && this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) mb.Call("OnDisable");
				bool was = m_enabled;
				m_enabled = value;
				if (!was && value && this is MonoBehaviour woken && woken.awoken && gameObject.activeInHierarchy) woken.Call("OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal static List<MonoBehaviour> all = new List<MonoBehaviour>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		[NonSerialized] internal bool awoken, started;

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			return methods[(type, name)] = found;
		}

		// Calls a message if the script has it; an exception is printed and the game goes on, as in the engine.
		internal object Call(string name, object arg = null)
		{
			var m = Method(GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError(name + ": " + e.Message); }
			return null;
		}

		internal void Wake()
		{
			awoken = true;
			Call("Awake");
			if (!destroyed && enabled) Call("OnEnable");
			if (!destroyed) Call("Main");
		}

		internal void Begin()
		{
			started = true;
			if (Call("Start") is IEnumerator routine) StartCoroutine(routine);
		}

		internal bool Runs { get { return started && enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal void Disable()
		{
			StopAllCoroutines();
			if (enabled) Call("OnDisable");
		}

		internal void Dying(bool wasActive)
		{
			if (awoken)
			{
				if (wasActive) Disable();
				Call("OnDestroy");
			}
			StopAllCoroutines();
			all.Remove(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			c.Step();
			if (!c.done) Coroutine.running.Add(c);
			return c;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopAllCoroutines()
		{
			foreach (var c in Coroutine.running) if (c.owner == this) c.done = true;
		}
	}
}
