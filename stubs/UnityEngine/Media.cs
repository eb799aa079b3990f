// Stand-in for the Unity engine: audio sources and clips (timed, silent), particle systems (counted,
// not drawn) and the Animator, which plays a plain table of states, triggers and events that the
// host gives in a RuntimeAnimatorController. Lifecycle ticks them once a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		internal static void Enabled(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && !b.enabled) return;
			c.EngineEnable();
		}

		internal static void Disabled(Component c) { c.EngineDisable(); }

		internal static void Tick(float dt)
		{
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (!c.destroyed && (b == null || b.enabled)) c.EngineTick(dt);
				}
			}
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A blank clip of the given length in seconds (no samples are kept).</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return c;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		private float playedFor;
		private bool playing;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerPause;
		public bool ignoreListenerVolume;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = clip != null;
			playedFor = 0f;
		}

		public void Stop() { playing = false; playedFor = 0f; }

		public void Pause() { playing = false; }

		internal override void EngineEnable() { if (playOnAwake) Play(); }

		internal override void EngineDisable() { playing = false; }

		internal override void EngineTick(float dt)
		{
			if (!playing) return;
			// Audio plays in real time, whatever the time scale.
			playedFor += Time.realDeltaTime;
			if (!loop && playedFor >= clip.length) playing = false;
		}

		/// <summary>As in the engine: a one-shot object that plays the clip and is destroyed after its length.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip.length * Math.Max(Time.timeScale, 0.01f));
		}
	}

	public class ParticleSystem : Component
	{
		private float time;
		private bool emitting;
		private bool stopped = true;

		public bool playOnAwake = true;
		public bool loop;
		public float duration = 5f;
		public float emissionRate = 10f;
		public int maxParticles = 1000;
		public float startLifetime = 5f;

		public bool isPlaying { get { return !stopped; } }

		/// <summary>Particles emitted at emissionRate while emitting, each alive for startLifetime.</summary>
		public int particleCount
		{
			get
			{
				// The count comes from a formula rather than from simulated particles, as Unity's
				// system would have: for example, emissionRate 10, startLifetime 5 and time 7
				// while emitting give 70 emitted minus floor(10 × 2) = 20 expired, so 50, capped
				// at maxParticles.
				float end = emitting ? time : Math.Min(time, stopAt);
				int emitted = (int)Math.Floor(emissionRate * end);
				int dead = time > startLifetime ? (int)Math.Floor(emissionRate * Math.Min(time - startLifetime, end)) : 0;
				return Math.Max(0, Math.Min(maxParticles, emitted - dead));
			}
		}

		private float stopAt;

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			if (!stopped && emitting) return;
			time = 0f;
			emitting = true;
			stopped = false;
		}

		public void Stop()
		{
			if (emitting) stopAt = time;
			emitting = false;
			stopped = true;
		}

		internal override void EngineEnable() { if (playOnAwake) Play(); }

		internal override void EngineTick(float dt)
		{
			if (stopped && particleCount == 0) return;
			time += dt;
			if (emitting && !loop && time >= duration)
			{
				emitting = false;
				stopAt = duration;
			}
			if (!emitting && particleCount == 0) stopped = true;
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public float time { get; set; }
	}

	public struct AnimatorStateInfo
	{
		internal string name;

		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public bool loop { get; internal set; }

		public bool IsName(string stateName) { return name == stateName; }
	}

	/// <summary>
	/// The animator's table, written by the host in place of the art: states with a length, whether
	/// they loop and the state that follows when they end; triggers that enter a state; events sent to
	/// the animator's object at a normalized time of a state. The first state added is the default.
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		internal class State
		{
			internal string name;
			internal float length;
			internal bool loop;
			internal string next;
			internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		}

		internal readonly List<State> states = new List<State>();
		internal readonly Dictionary<string, string> triggers = new Dictionary<string, string>();

		public RuntimeAnimatorController AddState(string name, float length, bool loop = false, string next = null)
		{
			states.Add(new State { name = name, length = length, loop = loop, next = next });
			return this;
		}

		public RuntimeAnimatorController AddTrigger(string trigger, string state)
		{
			triggers[trigger] = state;
			return this;
		}

		public RuntimeAnimatorController AddEvent(string state, float normalizedTime, string function, string stringParameter = null)
		{
			Find(state).events.Add(new AnimationEvent { functionName = function, stringParameter = stringParameter, time = normalizedTime });
			return this;
		}

		internal State Find(string name) { return states.Find(s => s.name == name); }
	}

	public class Animator : Behaviour
	{
		private RuntimeAnimatorController.State state;
		private float normalized;
		private readonly HashSet<string> pendingTriggers = new HashSet<string>();

		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed { get; set; } = 1f;

		public void SetTrigger(string name) { pendingTriggers.Add(name); }

		/// <summary>
		/// The layer argument is ignored because the table has a single layer. An unknown state
		/// name does nothing here, where Unity logs a warning that the state could not be found.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (runtimeAnimatorController == null) return;
			RuntimeAnimatorController.State s = runtimeAnimatorController.Find(stateName);
			if (s != null) Enter(s, normalizedTime);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			if (state == null) return new AnimatorStateInfo { name = string.Empty };
			return new AnimatorStateInfo { name = state.name, normalizedTime = normalized, length = state.length, loop = state.loop };
		}

		internal override void EngineEnable()
		{
			pendingTriggers.Clear();
			state = null;
			if (runtimeAnimatorController != null && runtimeAnimatorController.states.Count > 0) Enter(runtimeAnimatorController.states[0], 0f);
		}

		private void Enter(RuntimeAnimatorController.State s, float at)
		{
			state = s;
			normalized = at;
			Fire(at - 1e-6f, at);
		}

		private void Fire(float from, float to)
		{
			RuntimeAnimatorController.State s = state;
			foreach (AnimationEvent e in s.events.ToArray())
			{
				float t = e.time;
				bool crossed = s.loop
					? Math.Floor(to - t) > Math.Floor(from - t)
					: t > from && t <= to;
				// An event that no behaviour on the object receives is dropped silently here,
				// where Unity logs an error that the animation event has no receiver.
				if (crossed && state == s) Messages.Send(gameObject, e.functionName, e);
			}
		}

		internal override void EngineTick(float dt)
		{
			if (runtimeAnimatorController == null) return;
			if (state == null) EngineEnable();
			if (state == null) return;
			foreach (string trigger in new List<string>(pendingTriggers))
			{
				string target;
				if (runtimeAnimatorController.triggers.TryGetValue(trigger, out target))
				{
					pendingTriggers.Remove(trigger);
					Enter(runtimeAnimatorController.Find(target), 0f);
					break;
				}
			}
			float step = state.length > 0f ? dt * speed / state.length : 1f;
			float from = normalized;
			normalized += step;
			Fire(from, normalized);
			if (!state.loop && normalized >= 1f && state.next != null)
			{
				RuntimeAnimatorController.State next = runtimeAnimatorController.Find(state.next);
				if (next != null) Enter(next, 0f);
			}
		}
	}
}
