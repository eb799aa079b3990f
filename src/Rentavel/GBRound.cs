using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Rentavel {
	/// <summary>
	/// Composite wave that runs a set of child waves together and finishes when all of them have
	/// finished.
	/// </summary>
	public class GBRound : GBWave {
		List<GBWave> Waves; // A true priority queue would be better, but not sized for large numbers of waves.

		public GBRound (IGBCoroutineController controller) : base(controller) 
		{ 
			Waves = new List<GBWave> ();
		}

		public GBRound (IGBCoroutineController controller, params GBWave[] waves) : base(controller) 
		{
			Waves = new List<GBWave> ();
			AddWave (waves);
		}

		public int WaveCount { get { return Waves.Count; } }
		
		/// <summary>
		/// Sum over child waves, so nested rounds count every spawn beneath them.
		/// </summary>
		public override int ActiveSpawnCount { 
			get { 
				int active = 0;
				for (int i = 0; i < Waves.Count; i++) {
					active += Waves [i].ActiveSpawnCount;
				}
				return active;
			} 
		}
		
		// Load the round with the given waves. Can only
		// be added before starting. Arbitrarily adding to a running round
		// won't work.
		public void AddWave (GBWave wave) 
		{
			// Waves added after Start are not started by this round.
			Waves.Add (wave);
		}
		
		public void AddWave (params GBWave[] waves) 
		{
			for (int i = 0; i < waves.Length; i++) {
				AddWave (waves [i]);
			}
		}
		
		public GBWave GetWave (int i) 
		{
			return Waves [i];
		}

		static bool WaveIsFinished(GBWave w) {
			return w.IsFinished;
		}

		public void RemoveFinishedWaves () {
			// Leaves unfinished waves in place, so the counts and loops above cover only those.
			Waves.RemoveAll (WaveIsFinished);
		}

		// Determine if the round is finished. Finished means
		// the surrounding coroutine can complete, and
		// won't be responsible for any pending actions we need
		// to complete.
		public override bool IsFinished {
			get {
				for (int i = 0; i < Waves.Count; i++) {
					if (!Waves [i].IsFinished)
						return false;
				}
				return true;
			}
		}
		
		public override void ProcessActiveSpawn (Action<GBSpawn> processor)
		{
			for (int i = 0; i < Waves.Count; i++) {
				Waves [i].ProcessActiveSpawn (processor);
			}
		}
		
		// This is the actual wave execution coroutine
		protected override IEnumerator WaveUpdate ()
		{
			// Only waits; the child waves run their own coroutines.
			while (!IsFinished) {
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}
		
		public override GBCoroutine Start ()
		{
			// Waves already started elsewhere are left running rather than restarted.
			for (int i = 0; i < Waves.Count; i++) {
				if (!Waves [i].HasStarted) {
					Waves [i].Start ();
				}
			}
			// Children start before the round's own loop so the round does not see an empty or
			// finished set first.
			return base.Start ();
		}
		
		public override void Stop ()
		{
			base.Stop ();
			if (HasStarted) {
				for (int i = 0; i < Waves.Count; i++) {
					Waves [i].Stop ();
				}
			}
		}
		
		public override void Pause ()
		{
			base.Pause ();
			if (HasStarted) {
				for (int i = 0; i < Waves.Count; i++) {
					Waves [i].Pause ();
				}
			}
		}
		
		public override void Resume ()
		{
			base.Resume ();
			if (HasStarted) {
				for (int i = 0; i < Waves.Count; i++) {
					Waves [i].Resume ();
				}
			}
		}
	}
}
