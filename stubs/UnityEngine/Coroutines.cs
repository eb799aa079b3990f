// Stand-in for the Unity engine: coroutines (yield null, WaitForSeconds, WaitForFixedUpdate after
// the next fixed step, WaitForEndOfFrame at the frame's end, nested IEnumerator and Coroutine, any
// other yield instruction waits a frame) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
		public YieldInstruction() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		private float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }

		internal float Seconds { get { return m_Seconds; } }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal float resumeTime;
		internal int lastFrame = -1;
		internal bool done;

		internal Coroutine() { }
	}

	internal static class Coroutines
	{
		private static readonly List<Coroutine> running = new List<Coroutine>();
		private static readonly List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.stack.Push(routine);
			running.Add(c);
			Run(c);
			return c;
		}

		private static void Run(Coroutine c)
		{
			c.lastFrame = Engine.FrameCount;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					c.done = true;
					Messages.Report(e);
					return;
				}
				if (c.done) return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waiting = y;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) c.resumeTime = Time.time + w.Seconds;
				return;
			}
		}

		private static bool Ready(Coroutine c)
		{
			object w = c.waiting;
			if (w is WaitForSeconds) return Time.time >= c.resumeTime;
			if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) return false;
			Coroutine other = w as Coroutine;
			if (other != null) return other.done;
			WWW www = w as WWW;
			if (www != null) return www.isDone;
			// Any other yielded object, AsyncOperation included, resumes on the next frame here,
			// where Unity waits until the operation is done.
			return true;
		}

		internal static void Step()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done || c.lastFrame == Engine.FrameCount) continue;
				if (Ready(c)) Run(c);
			}
			running.RemoveAll(c => c.done);
		}

		/// <summary>Resumes the coroutines that wait for this fixed step, or for the end of this frame.</summary>
		internal static void StepWaiting<T>() where T : YieldInstruction
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (!c.done && c.waiting is T) Run(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running)
			{
				if (c.owner == (object)owner) c.done = true;
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(owner, new KeyValuePair<string, float>(method, Time.time + delay)));
		}

		internal static void CancelInvokes(MonoBehaviour owner)
		{
			invokes.RemoveAll(i => i.Key == (object)owner);
		}

		internal static void RunInvokes()
		{
			foreach (KeyValuePair<MonoBehaviour, KeyValuePair<string, float>> i in invokes.ToArray())
			{
				if (i.Value.Value > Time.time) continue;
				invokes.Remove(i);
				if (i.Key.destroyed) continue;
				MethodInfo m = Messages.Find(i.Key.GetType(), i.Value.Key);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + i.Key.GetType().Name + "." + i.Value.Key + " couldn't be called.");
					continue;
				}
				Messages.Call(i.Key, i.Value.Key);
			}
		}

		internal static void Clear()
		{
			running.Clear();
			invokes.Clear();
		}
	}
}
