using UnityEngine;
using Rentavel;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rentavel
{		
	/// <summary>
	/// Pooled enemy that is active while attached to a wave and runs its behaviour as a coroutine.
	/// </summary>
	public abstract class GBSpawn : GBMessageReceiver, IGBPooledItem {
		GBCoroutine Runner = null; // Stored so we can stop it.
		// This is the master reference for activity.
		GBSpawnWave Wave = null;
		IGBCoroutineController _logicController;
		
		protected GBSpawn () {
		}
		
		// All that should be needed to tell if this object is in play.
		// Mainly exists because collision detection will need this, but
		// it's in a sub object.
		public virtual bool Active { get { return Wave != null; } }
		
		/// <summary>
		/// No runner counts as paused.
		/// </summary>
		public bool Paused { get { return Runner == null ? true : Runner.Paused(); } /* Not strictly accurate. e.g. could be paused by itself. */ }
		
		// Cached in each object so we can stop the object spawn processing
		// without stopping everything
		public IGBCoroutineController LogicController {
			get {
				// Falls back to the wave's controller; with neither set and no wave this throws.
				return _logicController == null ? Wave.Controller : _logicController;
			}
			protected set {
				_logicController = value;
			}
			
		}
		
		// Determines whether this object should have special handling while 
		// pausing
		public bool DisablePause { get; set; }
		
		Vector3 originalScale;
		Vector3 originalPos;
		Quaternion originalRot;

		bool didInit;
		
		/// <summary>
		/// Records the prefab-like local transform before any activation moves the object.
		/// </summary>
		protected virtual void Awake () 
		{
			TryInit ();
		}

		void TryInit () 
		{
			if (!didInit) {
				didInit = true;
				originalScale = gameObject.transform.localScale;
				originalPos = gameObject.transform.localPosition;
				originalRot = gameObject.transform.localRotation;
			}
		}
		
		public virtual void PauseSpawn ()
		{
			if (Runner != null && !DisablePause) {
				Runner.Pause ();
			}
		}
		
		public virtual void ResumeSpawn ()
		{
			if (Runner != null && !DisablePause) {
				Runner.Resume ();
			}
		}
		
		// Activates the spawn with the given point and current state
		public virtual void ActivateSpawn (GBSpawnPoint point, GBSpawnWave wave) 
		{
			TryInit ();

			// Restores the original local transform so a reused object does not keep the last
			// spawn's scale, position or rotation.
			gameObject.transform.localScale = originalScale;
			gameObject.transform.localPosition = originalPos;
			gameObject.transform.localRotation = originalRot;

			if(point != null) {
				point.SetTransform (gameObject);
			}
			
			// Save the active state in this object and assign it to the given wave.
			// This is why we only need to remove the reference from the wave when
			// the deactivation is wave initiated.
			Wave = wave;
			// Joining the wave is what makes Active true and also counts against a counted wave.
			Wave.AddActiveSpawn (this);
			
			// Start the update logic
			SwitchSpawnLogic (UpdateSpawn);
		}
		
		// Deactivates the spawn and removes it from its wave
		public virtual void DeactivateSpawn ()
		{
			p_DeactivateSpawn (true);
		}
		
		public void SwitchSpawnLogic (Func<IEnumerator> action)
		{
			// Only one logic coroutine runs at a time; the previous one is stopped first.
			if (Runner != null) {
				Runner.Stop ();
			}
			Runner = new GBCoroutine (action, "Enemy " + gameObject.DeepName ());
			LogicController.StartCoroutine (Runner, GBCoroutineStartCycle.Update);
		}
		
		internal void p_DeactivateSpawn (bool removeFromWave)
		{
			// Deactivating the object is what makes pooled checks see it as free.
			gameObject.SetActive (false);
			
			if (Wave != null) {
				// False when the wave is clearing its own list and removes the spawn itself.
				if (removeFromWave)
					Wave.RemoveActiveSpawn (this);
				Wave = null;
			}
			if (Runner != null) {
				Runner.Stop ();
				Runner = null;
			}
		}

		public bool InGroup { get; internal set; }
		
		public abstract IEnumerator UpdateSpawn ();
		
		
		// IGBPooledItem
		public void CheckoutFromPool ()
		{
			// Collider re-enabled in case it was turned off while the spawn was last in play.
			if (collider2D != null)
				collider2D.enabled = true;
			gameObject.SetActive (true);
		}
		
		public void ReturnToPool ()
		{
			// Returning to the pool fully deactivates the spawn and detaches it from its wave.
			DeactivateSpawn ();
		}
		
		public bool IsPooled ()
		{		
			return !Active;
		}
	}
}
