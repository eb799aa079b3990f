using System.Collections;

using UnityEngine;
using Ext = Rentavel.GBDictionaryExtension;

namespace Rentavel
{
	// This is a subclass of SimpleState, which means that it contains only a "target" GameObject and a "next state" string member
	public abstract class GBState_Tween : GBStateSimple
	{
		public GameObject target;
		public GBTweenComponent[] tweens;
		
	// Behaviour that allows the user to skip the rest of the effect - with mouse clicks, for example.
		// If skipToNextOnMouse is true, animation can be proceeded with mouse-clicks.
		// Otherwise, an animation will contine treating mouse presses as transparent behaviour with no direct effect.
		public bool skipToNextOnMouse;
		// Allow mouse-clicks to skip the rest and go directly to the end with no additional animation.
		public bool skipAllOnMouse;

		public bool waitForMouse;
		
		// register number of  animation that is played right now
		private int tweenIndex = 0;
		
		#region implement SimpleState
		public override GBStartNextState DoEnable()
		{
			// Playback is driven by this state. Autoplay is turned off and handlers from an
			// earlier entry are removed, so none is attached twice.
			for (int i = 0; i < tweens.Length; i++)
			{
				tweens[i].autoPlay = false;
				tweens[i].Completed -= OnAnimComplete;
			}
			// Starts at -1 so the first DoTween increments to 0.
			tweenIndex = -1;
			
			target.ForceSetActive(true);
			
			DoTween( true );

			return null;
		}

		// advances to the next tween
		private void DoTween(bool startNext)
		{
			// increase animationIndex
			++tweenIndex;

			// disconnect last event
			if (tweenIndex > 0) 
			{
				// Only the previous tween's handler is detached; the next tween's handler is
				// attached below.
				tweens[ tweenIndex - 1 ].Completed -= OnAnimComplete;
			}
			
			// return next state if the last index is shown
			if (startNext && tweenIndex < tweens.Length)
			{
				// Past the last tween, or with startNext false, DoTween pushes the next state
				// instead.
				tweens[ tweenIndex ].Completed += OnAnimComplete;
				tweens[ tweenIndex ].Play();
			}
			else
			{
				// Not inside the machine's coroutine here, so the next state is pushed.
				GBStartNextState next = (GBStartNextState)DoNextState();
				Machine.PushState( next.StateName, next.Luggage );
			}
		}

		public override void DoDisable()
		{
			target.SetActive( false );

			for (int i = 0; i < tweens.Length; i++)
			{
				tweens[i].Completed -= OnAnimComplete;
			}
		}
		public override IEnumerator DoAction()
		{
			// Transitions come from tween events through PushState, not from this action.
			yield return GBYieldInstructions.ContinueUpdate;
		}
		#endregion
		
		// on Mousclick skip this animation in 3 ways
		// check if skip logic is disabled and check if mouse was pressed in this frame
		// 1)	skip all remaining animation
		// 2)	if waitformouse is checked -> wait for mouse animations are skipped with a few clicks
		//		if skipToNextonmouse than a animation will be skipped with a click
		private void Update()
		{
			if( GBInput.Instance.GetButtonDown( GBInputTypes.Fire1, true ) )
			{
				if (skipAllOnMouse)
				{
					// Skips every remaining tween and pushes the next state.
					DoTween( false );
				}
				else if ( waitForMouse || skipToNextOnMouse)
				{
					DoTween( true );
				}
			}
		}
		
		private void OnAnimComplete(object sender, GBTweenEventArgs args)
		{
			// With waitForMouse, only the last tween's completion advances; earlier tweens need a
			// click. With 3 tweens, auto-advance happens at index 2.
			if (!waitForMouse || tweenIndex == tweens.Length-1)
			{
				DoTween( true );		
			}
		}
	}
}
