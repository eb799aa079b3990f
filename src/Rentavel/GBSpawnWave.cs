using UnityEngine;
using Rentavel;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rentavel {
	/// <summary>
	/// Wave that launches spawns through SpawnEnemy while CanLaunchSpawn holds and tracks every
	/// spawn that joined it.
	/// </summary>
	public abstract class GBSpawnWave : GBWave
	{
		LinkedList<GBSpawn> ActiveSpawn;
		/// <summary>
		/// Waves that must all be finished before this wave begins its start delay.
		/// </summary>
		List<GBWave> WaitForFinish = new List<GBWave> ();
		
		// At what point in the wave are we ready to launch.
		// Used to launch associated entities alongside main wave.
		public Action PrepFirstLaunch { get; set; }
		
		// Determines if the wave can begin using a spawn. 
		// The most common case is so that a wave doesn't occur
		// until the recycle pool for the spawn type has the required
		// number of available items
		protected abstract bool CanLaunchSpawn ();
		protected abstract IEnumerator SpawnEnemy ();		
		
		public GBSpawnWave (IGBCoroutineController controller) : base(controller)
		{
			ActiveSpawn = new LinkedList<GBSpawn> ();
		}

		public void AddWaitForFinish (GBWave wave) {
			WaitForFinish.Add (wave);
		}
		
		// Delays
		public float StartDelay {
			get;
			set;
		}
		
		public float EndDelay {
			get;
			set;
		}
		
		// This is the actual wave execution coroutine
		protected override IEnumerator WaveUpdate ()
		{		
			UpdateFinished = false;
			
			bool waiting = true;
			// Checks once per update until every listed wave reports finished.
			while (waiting) {
				bool stillWaiting = false;
				for (int i = 0; i < WaitForFinish.Count; i++) {
					if (!WaitForFinish [i].IsFinished) {
						stillWaiting = true;
						break;
					}
				}
				waiting = stillWaiting;
				if (waiting) {
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
			
			// Delay at beginning if needed
			if (StartDelay > 0)
				yield return new GBWaitForSeconds (StartDelay);
			
			// We reach result when all main objects
			// in the wave are ready to be used, which gives
			// the launcher a chance finish any initial blocking
			// actions it wants to occur.
			if (PrepFirstLaunch != null) 
				PrepFirstLaunch ();
			
			// Generate spawns until we can no longer spawn
			// Note that CanLaunchSpawn only applies to the 
			// start of each spawn cycle. Once it's started it
			// is safe to finish.
			while (CanLaunchSpawn ()) {
				// Each spawn cycle runs to completion before the launch condition is checked
				// again.
				yield return new GBCoroutine (SpawnEnemy);
			}
			
			// Delay at end if needed
			if (EndDelay > 0)
				yield return new GBWaitForSeconds (EndDelay);
			
			// Finished
			UpdateFinished = true;
		}
		
		
		
		public override int ActiveSpawnCount {
			get { return ActiveSpawn.Count; }
		}
		
		private bool UpdateFinished {
			get;
			set;
		}
		
		// Determine if we are running or not.
		public override bool IsFinished {
			get {
				// All three must hold, so a wave with no launches left is still unfinished while
				// any of its spawns live.
				bool rtn =
				// No more spawns are to be launched
				false == CanLaunchSpawn ()
				// and there are no remaining spawns in existence
				&& ActiveSpawnCount <= 0
				// and the process has completed
				&& UpdateFinished;
				
				return rtn;
			}
		}
		
		internal virtual void AddActiveSpawn (GBSpawn spawn)
		{
			ActiveSpawn.AddLast (spawn);
		}
		
		internal void RemoveActiveSpawn (GBSpawn spawn)
		{
			ActiveSpawn.Remove (spawn);
		}
		
		public override void ProcessActiveSpawn (Action<GBSpawn> processor)
		{
			for (LinkedListNode<GBSpawn> curr = ActiveSpawn.First; curr != null; curr = curr.Next) {
				processor (curr.Value);
			}
		}
		
		public override void Stop ()
		{
			base.Stop ();
			if (HasStarted) {
				// Deactivates without removal, because removing nodes during this walk would break
				// the iteration; the list is cleared after.
				for (LinkedListNode<GBSpawn> curr = ActiveSpawn.First; curr != null; curr = curr.Next) {
					// We need to be able to remove from this iterator
					// so we need to do the children settings ourselves.
					// See spawn, we still can't use the children lists from
					// the children because them removing from this list.
					curr.Value.p_DeactivateSpawn (false);
				}
				ActiveSpawn.Clear ();
			}
		}
		
		public override void Pause ()
		{
			base.Pause ();
			if (HasStarted) {
				for (LinkedListNode<GBSpawn> curr = ActiveSpawn.First; curr != null; curr = curr.Next) {
					curr.Value.PauseSpawn ();
				}
			}
		}
		
		public override void Resume ()
		{
			base.Resume ();
			if (HasStarted) {
				for (LinkedListNode<GBSpawn> curr = ActiveSpawn.First; curr != null; curr = curr.Next) {
					curr.Value.ResumeSpawn ();
				}
			}
		}
	}
}
