/*
 * Button that animates its content with tweens: pressing plays downTween and releasing plays
 * upTween, each replacing any tween still running and honoring UseRealTime. SetVisualsImmediately
 * jumps to the end of the up tween for Enabled and of the down tween for any other state.
 */
using UnityEngine;

namespace Rentavel {
public class GBTweenButton : GBButton
{
	public GameObject content;
	public GBTweenData downTween;
	public GBTweenData upTween;
	public bool UseRealTime;
	private GBCoroutine curTween;
	
	public override void SetVisualsImmediately( ButtonState state )
	{
		GBTweenData data = state==ButtonState.Enabled ? upTween : downTween;
		GBTween tween = new GBTween( content, data );
		tween.SetToEnd();
		
		base.SetVisualsImmediately( state );
	}
		
	protected override GBCoroutine DoMouseDownVisuals()
	{
		if( curTween != null ) curTween.Stop();
		GBTween tween = new GBTween( content, downTween );
		tween.UseRealTime = UseRealTime;
		// Kept so that the next press or release can stop this tween first.
		curTween = tween;
		
		return tween;
	}

	protected override GBCoroutine DoMouseUpVisuals()
	{
		if( curTween != null ) curTween.Stop();
		GBTween tween = new GBTween( content, upTween );
		tween.UseRealTime = UseRealTime;
		curTween = tween;
		
		return tween;
	}	
	
	protected override void Reset() {}	
} // class
} // namespace
