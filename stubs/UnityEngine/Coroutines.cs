// Stands in for the Unity engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Update, Fixed, EndOfFrame }
		internal static List<Coroutine> running = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		double until;
		int frame;

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e) { Debug.LogError(e); done = true; return; }
			wait = routine.Current;
			frame = Time.frameCount;
			if (wait is WaitForSeconds w) until = Time.clock + w.seconds;
			if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
		}

		bool Ready(Phase phase)
		{
			if (wait is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (wait is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.Update) return false;
			if (wait is Coroutine c) return c.done;
			return frame < Time.frameCount && (!(wait is WaitForSeconds) || Time.clock >= until - 1e-6);
		}

		// Resumes the coroutines whose wait is over; those of destroyed or inactive objects end.
		internal static void Resume(Phase phase)
		{
			foreach (var c in running.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (c.Ready(phase)) c.Step();
			}
			running.RemoveAll(c => c.done);
		}
	}
}
