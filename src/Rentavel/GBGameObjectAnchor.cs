/*
 * Shifts an object by the scene's screen insets so it stays on a chosen edge of the visible area.
 */
using UnityEngine;
using System.Diagnostics;

namespace Rentavel {
[ExecuteInEditMode]
public class GBGameObjectAnchor : GBMonoBehaviour {
	
	public enum HorizontalAnchor {
		Left,	
		Right,
		None
	}
	
	public enum VerticalAnchor {
		Top,
		Bottom,
		None
	}
	
	public HorizontalAnchor anchorHorizontal;
	public VerticalAnchor anchorVertical;

	//------------------------------------------------------------------------	
	void Start() {
		// Runs only in play mode and only once, since Translate is relative and repeating it would
		// add the inset again.
		if (Application.isPlaying) {
			DoLayout();
		}
	}
	
	void DoLayout() {
		GBAspectSelector selector = FindObjectOfType(typeof(GBAspectSelector)) as GBAspectSelector;
		GBInsets insets = selector.GetScreenInsets();

		switch(anchorHorizontal) {
		case HorizontalAnchor.Left:
			// Translate uses local space by default. A crop inset of 0.375 moves a left anchor
			// 0.375 right, while negative letterbox insets move it outward.
			transform.Translate(insets.left, 0, 0);
			break;
			
		case HorizontalAnchor.Right:
			transform.Translate(-insets.right, 0, 0);
			break;
		}
		
		switch(anchorVertical) {
		case VerticalAnchor.Top:
			transform.Translate(0, -insets.top, 0);
			break;
			
		case VerticalAnchor.Bottom:
			transform.Translate(0, insets.bottom, 0);
			break;
		}
	}
	
	//----------------------------------
	// DEFAULTS
	//----------------------------------
	
	[Conditional("UNITY_EDITOR")]
	void Reset() {
		if (this.EnforceOnePerGameObject()) { return; }
		if (this.EnforceRequiredComponentInScene<GBAspectSelector>()) { return; }
	}
	
}
}
