using System.Collections;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// A GB coroutine that finishes once the given seconds of game time have passed, so it holds
	/// while the time scale is zero or its controller is paused.
	/// </summary>
	public class GBWaitForSeconds : GBCoroutine
	{
		private float _seconds;

		public GBWaitForSeconds( float seconds ) : base( "WaitForSeconds" )
		{
			_seconds = seconds;
			ActionDelegate = Wait;
		}

		private IEnumerator Wait()
		{
			float waited = 0f;
			while( waited < _seconds )
			{
				yield return GBYieldInstructions.ContinueUpdate;
				waited += Time.deltaTime;
			}
		}
	}
}
