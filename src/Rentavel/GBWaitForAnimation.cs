using System.Collections;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// A GB coroutine that finishes when the animator's named state has played through, or has
	/// given way to another state. Made by Animator.SetTriggerAndWait, which fires the trigger
	/// itself, so the animation starts even if the wait is never yielded.
	/// </summary>
	public class GBWaitForAnimation : GBCoroutine
	{
		private Animator _animator;
		private string _stateName;

		public GBWaitForAnimation( Animator animator, string stateName ) : base( stateName )
		{
			_animator = animator;
			_stateName = stateName;
			ActionDelegate = Wait;
		}

		private IEnumerator Wait()
		{
			// The trigger is taken on the animator's next update.
			while( !_animator.IsPlaying( _stateName ) )
			{
				yield return GBYieldInstructions.ContinueUpdate;
			}
			while( _animator.IsPlaying( _stateName ) && !_animator.IsFinished( 0 ) )
			{
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}
	}
}
