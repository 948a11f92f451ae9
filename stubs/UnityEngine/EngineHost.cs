// Stands in for the Unity engine's player loop: the hooks the console player and the tests drive it through.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Drives the player loop by hand, one Frame call per frame: new scripts get Start, then as
	/// many fixed steps (FixedUpdate, physics, fixed coroutines) run as fit in the given seconds
	/// times timeScale, then Update, LateUpdate and their coroutines; a level loaded mid-frame
	/// waits for the frame's end, and Reset returns clocks, input, prefs and objects to their
	/// start.
	/// </summary>
	public static class EngineHost
	{
		public static Action<string> SceneBuilder;
		public static bool InternetReachable = true;
		public static bool QuitRequested;
		static Queue<Touch[]> touchQueue = new Queue<Touch[]>();
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static bool inFrame, paused;
		static DateTime pausedAt;
		static string pendingLevel;

		public static void QueueTouches(params Touch[] touches) { touchQueue.Enqueue(touches); }
		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		// A paused game runs no frame, and what was touched or pressed meanwhile never reaches it.
		public static void Frame(float seconds = 1f / 30)
		{
			if (paused) { touchQueue.Clear(); keysNext.Clear(); return; }
			inFrame = true;
			Time.frameCount++;
			Input.touches = touchQueue.Count > 0 ? touchQueue.Dequeue() : new Touch[0];
			Input.keys = keysNext;
			keysNext = new HashSet<KeyCode>();
			Time.frameDelta = seconds * Time.timeScale;
			StartNew();
			while (Time.fixedClock + Time.fixedDeltaTime <= Time.clock + Time.frameDelta + 1e-6)
			{
				Time.fixedClock += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Coroutine.Resume(Coroutine.Phase.Fixed);
				Time.inFixedStep = false;
			}
			StartNew();
			Broadcast("Update");
			Coroutine.Resume(Coroutine.Phase.Update);
			Broadcast("LateUpdate");
			Coroutine.Resume(Coroutine.Phase.EndOfFrame);
			Object.DestroyPending();
			inFrame = false;
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); }
			Time.clock += Time.frameDelta;
			Time.realClock += seconds;
		}

		// Frames until that much game time has passed (or that much real time while the game stands at timeScale 0).
		public static void Run(float seconds)
		{
			double game = Time.clock + seconds - 1e-4, real = Time.realClock + seconds - 1e-4;
			while (!paused && Time.clock < game && (Time.timeScale > 0 || Time.realClock < real)) Frame();
		}

		static void StartNew()
		{
			foreach (var mb in MonoBehaviour.all.ToArray())
				if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Begin();
		}

		static void Broadcast(string message)
		{
			foreach (var mb in MonoBehaviour.all.ToArray()) if (mb.Runs) mb.Call(message);
		}

		static void SendToAll(string message, object arg = null)
		{
			foreach (var mb in MonoBehaviour.all.ToArray()) if (!mb.destroyed && mb.gameObject.activeInHierarchy) mb.Call(message, arg);
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame) { pendingLevel = name; return; }
			foreach (var g in GameObject.all.ToArray()) if (g.transform.parent == null && !g.kept && !g.destroyed) g.Kill();
			Application.loadedLevelName = name;
			if (SceneBuilder != null) SceneBuilder(name);
		}

		// As on the device: no frames while away, and the real time since startup takes in the computer's clock's time away.
		public static void Pause(bool pause)
		{
			if (pause == paused) return;
			if (pause) SendToAll("OnApplicationPause", true);
			else Time.realClock += (DateTime.Now - pausedAt).TotalSeconds;
			paused = pause;
			pausedAt = DateTime.Now;
			if (!pause) SendToAll("OnApplicationPause", false);
		}

		public static void Quit()
		{
			SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			foreach (var g in GameObject.all.ToArray()) if (g.transform.parent == null && !g.destroyed) g.Kill();
			Object.pendingDestroy.Clear();
			Coroutine.running.Clear();
			Time.clock = Time.fixedClock = Time.realClock = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			PlayerPrefs.Clear();
			touchQueue.Clear();
			keysNext.Clear();
			Input.touches = new Touch[0];
			Input.keys = new HashSet<KeyCode>();
			pendingLevel = null;
			inFrame = paused = false;
			Application.loadedLevelName = "";
			InternetReachable = true;
			QuitRequested = false;
		}
	}
}
