using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Animator state checks by name, on the current state of a layer.
	/// </summary>
	public static class GBAnimatorExtension
	{
		/// <summary>
		/// Fires the trigger now and returns a wait for the state it leads to.
		/// </summary>
		public static GBWaitForAnimation SetTriggerAndWait( this Animator value, string trigger, string stateName )
		{
			value.SetTrigger( trigger );
			return new GBWaitForAnimation( value, stateName );
		}

		public static bool IsPlaying( this Animator value, string stateName, int layer = 0 )
		{
			return value.GetCurrentAnimatorStateInfo( layer ).IsName( stateName );
		}

		/// <summary>
		/// Whole passes of the current state so far; a looping state's normalized time counts them.
		/// </summary>
		public static int GetLoopCount( this Animator value, int layer )
		{
			return Mathf.FloorToInt( value.GetCurrentAnimatorStateInfo( layer ).normalizedTime );
		}

		/// <summary>
		/// True once the current state has played to its end at least once.
		/// </summary>
		public static bool IsFinished( this Animator value, int layer )
		{
			return value.GetCurrentAnimatorStateInfo( layer ).normalizedTime >= 1f;
		}
	}
}
