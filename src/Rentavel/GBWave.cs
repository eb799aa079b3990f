using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rentavel {
	/// <summary>
	/// Base wave run as a coroutine on a controller and controllable by start, stop, pause and
	/// resume.
	/// </summary>
	public abstract class GBWave
	{
		// Determines if the wave is finished forever. Statement
		// that this wave should no longer appear in lists and it
		// should have stopped all running coroutines.
		public abstract bool IsFinished { get; }
		protected abstract IEnumerator WaveUpdate ();		
		public abstract int ActiveSpawnCount { get; }		
		public abstract void ProcessActiveSpawn (Action<GBSpawn> processor);

		string _title = string.Empty;

		public GBWave (IGBCoroutineController controller)
		{
			Controller = controller;
		}

		GBCoroutine Runner { get; set; }

		/// <summary>
		/// Scaled game time at Start, used by timed waves.
		/// </summary>
		public float StartTime { get; private set; }
		public bool HasStarted { get; private set; }
		public IGBCoroutineController Controller { get; private set; }

		public string Title {
			get {
				return _title;
			}
			set {
				_title = value;
			}
		}

		// So we can control setting the finished state
		// even if the wave is updated to wait for something.
		protected virtual void WaveUpdateFinished () { }

		public virtual GBCoroutine Start ()
		{
			// Each Start makes a new runner and resets the start time.
			StartTime = Time.time;
			Runner = new GBCoroutine (WaveUpdate);
			HasStarted = true;
			EventHandler callback = null;
			// The handler removes itself after firing once, so a restarted runner does not keep
			// stale callbacks.
			callback = delegate(object coroutine, EventArgs args) {
				WaveUpdateFinished ();
				Runner.Stopped -= callback;
			};
			Runner.Stopped += callback;
			return Controller.StartCoroutine (Runner, GBCoroutineStartCycle.Update);
		}

		// Stop the wave, kills all active enemies and effects, etc.
		public virtual void Stop () {
			// Runner is nulled after Stop, so Pause, Resume or Stop after Stop leave it alone.
			if (Runner != null) {
				Runner.Stop ();
				Runner = null;
			}
		}

		// Stops the wave, disables enemies, pauses effects, etc.
		public virtual void Pause() {
			if (Runner != null) {
				Runner.Pause ();
			}
		}

		// Continues the wave after a pause.
		public virtual void Resume() {
			if (Runner != null) {
				Runner.Resume ();
			}
		}
		
	}
}
