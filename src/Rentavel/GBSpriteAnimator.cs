/*
 * Lets animation events swap sprites on child resolution selectors. Awake gathers the selectors
 * into an array indexed by each one's AnimatorChildIndex. An event's string parameter is decoded
 * into sprite data, memoized per string, and its int parameter picks the selector that shows it.
 */
using UnityEngine;
using System.Collections.Generic;
using Rentavel;

namespace Rentavel {
public class GBSpriteAnimator : GBMonoBehaviour
{
	private Dictionary<string,GBSpriteData> frames = new Dictionary<string,GBSpriteData>();
	public GBResolutionSelector[] resolutionSelectors;
	
	private void Awake()
	{
		resolutionSelectors = GetResolutionSelectors();
	}
	
	public GBResolutionSelector[] GetResolutionSelectors()
	{
		int count = 0;
		// Counts first and then fills by AnimatorChildIndex, so the indices must be exactly 0 to
		// count-1; a larger index throws, and a repeated one leaves a slot null.
		gameObject.ProcessChildComponents<GBResolutionSelector>( (c) => count++, true );
		GBResolutionSelector[] rs = new GBResolutionSelector[count];
		gameObject.ProcessChildComponents<GBResolutionSelector>( (c) => rs[c.AnimatorChildIndex] = c, true );
		return rs;
	}
	
	public void gbOnSpriteChange(AnimationEvent e)
	{			
		var data = frames.Get( e.stringParameter );
		
		if( data == null ) 
		{
			data = new GBSpriteData().Decode( e.stringParameter );
			frames.Add( e.stringParameter, data );
		}
		
		GBResolutionSelector resolutionSelector = resolutionSelectors[e.intParameter];
		resolutionSelector.SetSpriteForDeviceResolution( data );
	}
	
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void Reset()
	{
		if (EnforceOnePerGameObject()) return;
	}
	
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public void OnDestroy()
	{
		frames.Clear();
	}
} // class 
} // namespace
