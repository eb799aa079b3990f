using System.Collections;
using UnityEngine;
using System;

namespace Rentavel
{
	/// <summary>
	/// GBCoroutineControllerNative
	/// </summary>
	[Serializable]
	public class GBCoroutineControllerNative : GBCoroutineControllerBase
	{
		private MonoBehaviour _controller;

		// Add OnEnable and OnDisable methods to your Controller
		// as well that call the OnEnable and OnDisable below
		// to control the runners
		public GBCoroutineControllerNative(MonoBehaviour controller, GameObject link = null, string tag = "") : base(link, tag)
		{
			_controller = controller;
		}
		
		public void OnEnable()
		{
			StartLoop();
		}

		public void OnDisable()
		{
			StopLoop();
		}
		
		protected override void StartLoop()
		{
			// Must stop it first so that the current updates finish and _running is set correctly
			StopLoop();
			
			// Start one for each loop
			_controller.StartCoroutine(RunUpdate());
			_controller.StartCoroutine(RunFixedUpdate());
			_controller.StartCoroutine(RunEndOfFrame());
		}
		
		protected override void StopLoop()
		{
			// This stops every Unity coroutine on the host behaviour, including ones that have
			// nothing to do with this controller.
			_controller.StopAllCoroutines();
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
