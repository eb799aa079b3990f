using UnityEngine;

namespace Rentavel
{
	/***
		GBCoroutineControllerComponent
		The IGBCoroutineController to use if you would prefer to create and manage your
		own controller, rather than using the built-in one.

		Attach a .cs script that extends GBCoroutineControllerComponent, or provide
		one gameobject that this component belongs to.
			Unity will guarantee that the Awake() and Update() functions will be called.
		Next, call StartCoroutine on the script - you can pass it a C# action which 
		yields instructions to control how coroutine safe actions run.  You can
		change the StartCycle to select how often your action will run;
		it is a state machine after all.

		You can stop the manager, pause/resume it, and stop/pause/resume any individual
		coroutines too.

		Note that the actions don't use Unity's coroutine's built-in checkpoint functionality.
		That functionality can't be paused/resumed/stopped without owning the code.
		Also, the Iterator used to control a coroutine can only advance; that is, you can't skip
		ahead to the last bit of code without running all other bits.
	*/
	public class GBCoroutineControllerComponent : MonoBehaviour, IGBCoroutineController
	{
		/// <summary>
		/// The runner is built in Awake and not kept by serialization, so calls made before Awake
		/// find it null.
		/// </summary>
		[SerializeField] [HideInInspector]
		private GBCoroutineRunnerInner _runner;
		
		public GBCoroutine StartCoroutine(GBCoroutine coroutine, GBCoroutineStartCycle startCycle = GBCoroutineStartCycle.Update)
		{
			return _runner.StartCoroutine(coroutine, startCycle);
		}
		
		public void StopAllGBCoroutines()
		{
			_runner.StopAllGBCoroutines();
		}
		
		public void PauseAllGBCoroutines()
		{
			_runner.PauseAllGBCoroutines();
		}
		
		public void ResumeAllGBCoroutines()
		{
			_runner.ResumeAllGBCoroutines();
		}
		
		public void SetCoroutineControllerLink(GameObject obj)
		{
			_runner.SetCoroutineControllerLink(obj);
		}

		public void AddYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor)
		{
			_runner.AddYieldInstructionProcessor(processor);
		}
		
		public void RemoveYieldInstructionProcessor(GBCustomYieldInstructionProcessor processor)
		{
			_runner.RemoveYieldInstructionProcessor(processor);
		}

		public int ControllerID() { return _runner.ControllerID(); }
		public string ControllerTag() { return _runner.ControllerTag(); }
		
		/// <summary>
		/// Need an Awake on the outside to assign the inner runner
		/// </summary>
		private void Awake()
		{
			_runner = new GBCoroutineRunnerInner();
		}
		
		/// <summary>
		/// The runner's update must be clock-locked
		/// </summary>
		private void Update()
		{
			// Unity's Update and FixedUpdate messages drive the runner directly, so no separate
			// loop is needed.
			_runner.Update();
		}
		
		private void FixedUpdate()
		{
			_runner.FixedUpdate();
		}
		
		/// <summary>
		/// OnPostRender is sent only to scripts on a camera, so end-of-frame coroutines run only
		/// when this sits on one.
		/// </summary>
		private void OnPostRender()
		{
			_runner.EndOfFrame();
		}
		
		/// <summary>
		/// GBCoroutine Runner Inner
		/// An inner class is used to prevent accidentally getting the Update and OnPostRender method on this C# script
		/// These ruin the control implemented because Unity's message queue will let it run independently, that is
		/// The test/dev auto-iterator will advance it, even if it has stopped/paused the co-routines.
		/// This class provides the control functionality without the Unity Engine messages, thus avoiding accidents.
		/// </summary>
		private class GBCoroutineRunnerInner : GBCoroutineControllerBase
		{
			public GBCoroutineRunnerInner() : base(null)
			{
				
			}
			
			/// <summary>
			/// Unity messages already drive the ticks, so when the runner empties it stops only in
			/// name and resumes on the next start.
			/// </summary>
			protected override void StartLoop()
			{
				// Do nothing - duplicates Update;
			}
			
			protected override void StopLoop()
			{
				// Do nothing - duplicates Update;
			}
		}
	}
}
