/*
 * Rescales an object so its width is XMaxSize percent of the screen width, at Awake and, unless
 * calulateStartOnly, every FixedUpdate.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour {
	
	public float XMaxSize = 10f; // relation to scrren width in percent
	public bool scaleDownOnly = false;
	public bool calulateStartOnly = false;
		
	// Use this for initialization
	void Awake () {
		Calculate();
	}
	
	void FixedUpdate () {
		if(!calulateStartOnly) {
			Calculate();
		}
	}
	
	public void Calculate() {
		Rect bounds = PreviewScreenUtil.getObjectBounds(gameObject);
		
		// For example, an 800-pixel screen with XMaxSize 10 gives 80, so a 160-pixel-wide object
		// has its current local scale multiplied by 0.5.
		float maxWidthPixels = (Screen.width/100f) * XMaxSize;
		
		// With scaleDownOnly, narrower objects are left unchanged.
		if(bounds.width < maxWidthPixels && scaleDownOnly) {
			return;	
		}
		
		float scale = maxWidthPixels / bounds.width;
		
		transform.localScale = transform.localScale * scale;
	}
	
	
}
