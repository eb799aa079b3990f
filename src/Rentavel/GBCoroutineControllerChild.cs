/*
 * Runs a coroutine controller on top of another controller rather than a MonoBehaviour. StartLoop
 * starts three endless coroutines on the parent controller, and each step they call this
 * controller's Update, FixedUpdate or EndOfFrame. All three are started on the parent's Update
 * cycle, and each then yields the continue instruction for its own cycle. StartLoop calls StopLoop
 * first, so a restart stops the earlier runners before creating new ones.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Rentavel
{
	/// <summary>
	/// GBCoroutineControllerChild
	/// </summary>
	[Serializable]
	public class GBCoroutineControllerChild : GBCoroutineControllerBase
	{
		[SerializeField]
		private GBCoroutine _updateRunner;
		[SerializeField]
		private GBCoroutine _fixedUpdateRunner;
		[SerializeField]
		private GBCoroutine _endOfFrameRunner;

		/// <summary>
		/// The parent controller that steps the three runners. It is set once, in the constructor.
		/// </summary>
		[SerializeField]
		private IGBCoroutineController _controller;

		public GBCoroutineControllerChild(IGBCoroutineController controller, GameObject link = null, string tag = "") : base(link, tag)
		{
			_controller = controller;
		}

		protected override void StartLoop()
		{
			// Must stop it first so that the current updates finish and _running is set correctly
			StopLoop();

			// Start one for each loop
			_updateRunner = _controller.StartCoroutine(new GBCoroutine(RunUpdate), GBCoroutineStartCycle.Update);
			// Because it starts on the Update cycle, its first FixedUpdate call happens during the
			// parent's update. The yield after that asks for the fixed-update cycle.
			_fixedUpdateRunner = _controller.StartCoroutine(new GBCoroutine(RunFixedUpdate), GBCoroutineStartCycle.Update);
			_endOfFrameRunner = _controller.StartCoroutine(new GBCoroutine(RunEndOfFrame), GBCoroutineStartCycle.Update);
		}
		
		protected override void StopLoop()
		{
			// The null checks cover StopLoop running before any StartLoop. Stopped runners stay
			// referenced until StartLoop replaces them.
			if (_updateRunner != null) _updateRunner.Stop();
			if (_fixedUpdateRunner != null) _fixedUpdateRunner.Stop();
			if (_endOfFrameRunner != null) _endOfFrameRunner.Stop();
		}

		private IEnumerator RunUpdate()
		{
			while (true)
			{
				Update();
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}

		private IEnumerator RunFixedUpdate()
		{
			while (true)
			{
				FixedUpdate();
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
		}

		private IEnumerator RunEndOfFrame()
		{
			while (true)
			{
				EndOfFrame();
				yield return GBYieldInstructions.ContinueEndOfFrame;
			}
		}
	}
}
