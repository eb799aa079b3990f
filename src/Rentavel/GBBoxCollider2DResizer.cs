/*
 * Resizes this object's BoxCollider2D once at Start from the visible area reported by the scene's
 * GBAspectSelector. In proportional mode it scales by visible size over content size. Otherwise it
 * shrinks the collider uniformly until the chosen axis no longer exceeds the visible area.
 */
using UnityEngine;
using System.Diagnostics;

namespace Rentavel {

public class GBBoxCollider2DResizer : GBMonoBehaviour {
	
	public bool resizeToScreenByWidth = true;
    public bool resizeToScreenByHeight = true;
    public bool proportionalToScreen = true;
			
	//----------------------------------
	// MONO
	//----------------------------------
	
	void Start() {
		// Runs in builds, and in the editor only while playing.
		if (!Application.isEditor) {
			p_Resize();
		}
		else if (Application.isPlaying) {
			p_Resize();
		}
	}
	
	//----------------------------------
	// INTIALIZATION
	//----------------------------------
	
	private void p_Resize() {
		if (resizeToScreenByWidth || resizeToScreenByHeight) {
			GBAspectSelector selector = FindObjectOfType(typeof(GBAspectSelector)) as GBAspectSelector;
			BoxCollider2D collider = GetComponent<BoxCollider2D>();
			
			Bounds extents = new Bounds(collider.center, collider.size);
			Bounds screenExtents = selector.GetScreenBounds();
			
			// For example, content 4 x 3 shown as 4 x 2.25 gives factors 1 and 0.75. With only one
			// flag set, that axis's factor is used for both, so the collider keeps its shape.
			if (proportionalToScreen) {
				float changeFactorX = screenExtents.size.x / selector.ContentWidthUnits;
				float changeFactorY = screenExtents.size.y / selector.ContentHeightUnits;
				
				if (resizeToScreenByWidth && resizeToScreenByHeight) {
					// use both
				}
				else if (resizeToScreenByWidth) {
					changeFactorY = changeFactorX;
				}
				else {
					changeFactorX = changeFactorY;
				}
								
				Vector2 size = collider.size;
				size.x *= changeFactorX;
				size.y *= changeFactorY;
				collider.size = size;
			}
			else {
				// A positive difference means the collider is larger than the screen on that axis,
				// and with both flags the larger overflow wins.
				float widthDifference = extents.size.x - screenExtents.size.x;
				float heightDifference = extents.size.y - screenExtents.size.y;
				float difference;
				float currentSize;
				
				if (resizeToScreenByWidth && resizeToScreenByHeight) {
					difference = widthDifference > heightDifference ? widthDifference : heightDifference;
					currentSize = widthDifference > heightDifference ? extents.size.x : extents.size.y;
				}
				else if (resizeToScreenByWidth) {
					difference = widthDifference;
					currentSize = extents.size.x;
				}
				else {
					difference = heightDifference;
					currentSize = extents.size.y;
				}
								
				// Only shrinks. For example, collider 5 x 2 on a 4 x 2.25 screen overflows width
				// by 1, so the factor (5 − 1) / 5 = 0.8 gives 4 x 1.6.
				if (!Mathf.Approximately(difference, 0) && difference > 0) {
					float multiplyFactor = (currentSize - difference) / currentSize;
					collider.size *= multiplyFactor;
				}
			}
		}
	}
	
	//----------------------------------
	// DEFAULTS
	//----------------------------------
	
	[Conditional("UNITY_EDITOR")]
	void Reset() {
		if (this.EnforceOnePerGameObject()) { return; }
		if (this.EnforceRequiredComponentInScene<GBAspectSelector>()) { return; }
		if (this.EnforceRequiredComponentInScene<BoxCollider2D>()) { return; }
	}

}
}
