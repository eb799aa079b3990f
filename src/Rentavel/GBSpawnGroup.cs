using UnityEngine;
using Rentavel;
using System.Collections;
using System.Collections.Generic;

namespace Rentavel {	
	// Allows arranging children in a group to operate together, without
	// a spawn wave. Mainly useful for defining a meta-spawn entity that
	// can be pooled.
	public class GBSpawnGroup : GBSpawn
	{
		// Cached for processing
		protected List<GBSpawn> Children;

		/// <summary>
		/// Children list is created here and refilled on every activation.
		/// </summary>
		protected override void Awake ()
		{
			base.Awake ();
			Children = new List<GBSpawn> ();
		}		
		
		public override bool Active {
			get { 
				// Stays active while any child is still active, even after the group itself
				// detached from its wave.
				return !AllChildrenInactive () || base.Active; 
			}
		}		
		
		protected bool AllChildrenInactive ()
		{
			for (int i = 0; i < Children.Count; i++) {
				if (Children [i].Active)
					return false;
			}
			return true;
		}
		
		public override void PauseSpawn ()
		{
			base.PauseSpawn ();
			for (int i = 0; i < Children.Count; i++) {
				Children [i].PauseSpawn ();
			}
		}
		
		public override void ResumeSpawn ()
		{
			base.ResumeSpawn ();
			for (int i = 0; i < Children.Count; i++) {
				Children [i].ResumeSpawn ();
			}
		}
		
		public override void ActivateSpawn (GBSpawnPoint point, GBSpawnWave wave)
		{		
			// The group joins the wave first, then each child joins the same wave and counts as
			// its own spawn.
			base.ActivateSpawn (point, wave);
			
			// Get the children to run the spawning. This is
			// much like a spawn wave but with simple constraints.
			Children.Clear ();
			this.gameObject.ProcessChildComponents<GBSpawn> (delegate(GBSpawn p) {
				Children.Add (p);
			});
			
			for (int i = 0; i < Children.Count; i++) {
				Children [i].InGroup = true;
				// Children must be active before activation so their logic coroutines can run.
				Children [i].gameObject.SetActive (true);
				Children [i].ActivateSpawn (null, wave);
			}
		}
		
		public override void DeactivateSpawn ()
		{		
			// Children are deactivated too, and the list is cleared so a later activation starts
			// fresh.
			base.DeactivateSpawn ();
			for (int i = 0; i < Children.Count; i++) {
				Children [i].DeactivateSpawn ();
			}
			Children.Clear ();
		}
		
		public override IEnumerator UpdateSpawn ()
		{				
			// The group ends once every child has gone inactive.
			while (!AllChildrenInactive ()) {
				yield return GBYieldInstructions.ContinueUpdate;
			}
			
			// Deactivate but don't remove from children. Let
			// them do it themselves.
			DeactivateSpawn ();
		}
	}
}
