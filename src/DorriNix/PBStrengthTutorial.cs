/*
 * Shows one gesture hint at a time: a swipe up, left or right arrow with an animated glove, or a
 * tapping glove with blinking symbols. Each Show method first calls AllOff, which hides every hint
 * object and stops and clears any running hint coroutine, so a new hint does not overlap the
 * previous one. The swipe gloves play the SWIPE tween read from the glove object. The tap hint
 * runs its own blinking loop instead of a tween.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{
	public class PBStrengthTutorial : GBMonoBehaviour 
	{
		public GameObject UpArrow;

		public GameObject UpGlove;

		public GameObject LeftArrow;

		public GameObject LeftGlove;

		public GameObject RightArrow;

		public GameObject RightGlove;

		public GameObject TapGlove;
		
		public GameObject TapSymbols;

		private const string SWIPE_TWEEN_NAME = "SWIPE";

		private const string TAP_TWEEN_NAME = "TAP";

		private GBCoroutine	UpTween;
		private GBCoroutine	LeftTween;
		private GBCoroutine	RightTween;
		private GBCoroutine	TapTween;

		public void AllOff()
		{
	        UpArrow.SetActive(false);
			UpGlove.SetActive(false);
	        LeftArrow.SetActive(false);
			LeftGlove.SetActive(false);
	        RightArrow.SetActive(false);
			RightGlove.SetActive(false);
	        TapGlove.SetActive(false);
			TapSymbols.SetActive(false);
			
			// Each reference is set to null after stopping, so a later AllOff skips it.
			if( null != UpTween )
			{
				UpTween.Stop( );
				UpTween = null;
			}
			
			if( null != LeftTween )
			{
				LeftTween.Stop();
				LeftTween = null;
			}
			
			if( null != RightTween )
			{
				RightTween.Stop();
				RightTween = null;
			}
			
			if( null != TapTween )
			{
				TapTween.Stop();
				TapTween = null;
			}
		}
		
		
		public void ShowSwipeUp() 
		{
			AllOff();
            UpArrow.SetActive(true);
			UpGlove.SetActive(true);
			// A new tween is created from the glove's SWIPE template on every call.
			UpTween = GBTween.CreateFromObject( UpGlove, SWIPE_TWEEN_NAME, false );
			StartCoroutine( UpTween, GBCoroutineStartCycle.Update );
		}
        
		public void ShowSwipeLeft() 
		{
			AllOff();
            LeftArrow.SetActive(true);
			LeftGlove.SetActive(true);
			LeftTween = GBTween.CreateFromObject( LeftGlove, SWIPE_TWEEN_NAME, false );
			StartCoroutine( LeftTween, GBCoroutineStartCycle.Update );
		}
        
		public void ShowSwipeRight() 
		{
			AllOff();
            RightArrow.SetActive(true);
			RightGlove.SetActive(true);
			RightTween = GBTween.CreateFromObject( RightGlove, SWIPE_TWEEN_NAME, false );
			StartCoroutine( RightTween, GBCoroutineStartCycle.Update );
		}

		public void ShowTap()
		{
			AllOff();
			TapTween = new GBCoroutine( BlinkTap );
			StartCoroutine( TapTween, GBCoroutineStartCycle.Update );
		}
		
		/// <summary>
		/// The loop never ends by itself; only AllOff stops it. The symbols toggle every 0.33
		/// seconds, so one on-off cycle takes 0.66 seconds, while the glove stays shown until
		/// AllOff hides it.
		/// </summary>
		private IEnumerator BlinkTap()
		{
			TapGlove.SetActive(true);

			bool on = true;
			
			while (true)
			{
				TapSymbols.SetActive(on, GBActiveScopeFlags.Nested);
				on = !on;
				yield return new GBWaitForSeconds(0.33f);
			}
		}
	}        
}
