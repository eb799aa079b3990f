/*
 * Fits an orthographic camera to a fixed content area, sized in world units by
 * GBResolutionSettings, and reports how much of that area the screen shows. Awake resets the
 * camera aspect and then crops, letterboxes, or matches width or height according to scaleMode.
 * Each of those paths ends in p_ScaleMatchWidth or p_ScaleMatchHeight, which set ScreenWidthUnits,
 * ScreenHeightUnits and orthographicSize together. GetScreenBounds and GetScreenInsets read those
 * values, so they are only meaningful after this Awake has run.
 */
using UnityEngine;
using Rentavel;

using System.Diagnostics;

public class GBAspectSelector : GBMonoBehaviour {
	public enum ScaleMode {
		Crop,
		Letterbox,
		Match_Width,
		Match_Height,
		None
	}
	
	/// <summary>
	/// None has no case in ScaleUsingSelectedMode, so the camera keeps its own orthographicSize and
	/// the Screen*Units stay at zero.
	/// </summary>
	public ScaleMode scaleMode = ScaleMode.Crop;
	public bool       contentExtend = false;
	public bool       viewportExtend = false;
	public Color      contentColor = Color.white;
	public bool       contentVisible = true;
	public Color      viewportColor = Color.green;
	public bool       viewportVisible = true;
	
	//--------------------------------------
	// PROPERTIES
	//--------------------------------------
	
	public float ContentWidthUnits { get { return GBResolutionSettings.Instance.ContentWidthUnits; } }
	public float ContentHeightUnits { get { return GBResolutionSettings.Instance.ContentHeightUnits; } }
	
	public float ScreenWidthUnits { get; private set;}
	
	public float ScreenHeightUnits { get; private set; }
	
	/// <summary>
	/// Centred on the world origin with zero depth, wherever the camera actually is.
	/// </summary>
	public Bounds GetScreenBounds() {
		return new Bounds(Vector3.zero, new Vector3(ScreenWidthUnits, ScreenHeightUnits, 0));
	}
	
	/// <summary>
	/// Half the difference between content and visible size per axis: positive means content is cut
	/// off, negative means empty margin. For example, content 4 x 3 cropped on a 16:9 screen shows
	/// 4 x 2.25, giving insets of 0 left and right and 0.375 top and bottom.
	/// </summary>
	public Rentavel.GBInsets GetScreenInsets() {
		float horizontal = (ContentWidthUnits - ScreenWidthUnits) / 2;
		float vertical = (ContentHeightUnits - ScreenHeightUnits) / 2;
		return new Rentavel.GBInsets(horizontal, horizontal, vertical, vertical);
	}
	
	//--------------------------------------
	// INIT
	//--------------------------------------
	
	[Conditional("UNITY_EDITOR")]
	void Reset() {
		if (this.EnforceOnePerGameObject()) { return; }
		
		if (this.EnforceOnePerGameScene<GBAspectSelector>()) { return; }
		
		if (this.EnforceRequiredComponent<Camera>()) { return; }
	}
	
	//--------------------------------------
	// MONO
	//--------------------------------------
	
	void Awake() {
		// Makes camera.aspect follow the current screen again before the scale methods read it, so
		// an aspect forced earlier is not reused.
		camera.ResetAspect();
		
		ScaleUsingSelectedMode();
	}
	
	//--------------------------------------
	// PUBLIC
	//--------------------------------------
	
	public static bool EditorSceneContainsAspectSelector() {
		return false;
	}
	
	//--------------------------------------
	// MONO
	//--------------------------------------
	
	void OnDrawGizmos() {
	}
	
	//--------------------------------------
	// PRIVATE
	//--------------------------------------
	
	private void ScaleUsingSelectedMode()
	{
		switch (scaleMode)
		{
			case ScaleMode.Crop:
				ScaleCrop();
			break;
			
			case ScaleMode.Letterbox:
				p_ScaleLetterbox();
			break;
			
			case ScaleMode.Match_Width:
				p_ScaleMatchWidth();
			break;
			
			case ScaleMode.Match_Height:
				p_ScaleMatchHeight();
			break;
		}
	}
	
	/// <summary>
	/// orthographicSize is half the visible height, so width 4 at aspect 16:9 gives height 2.25 and
	/// size 1.125.
	/// </summary>
	private void p_ScaleMatchWidth()
	{
		ScreenWidthUnits = ContentWidthUnits;
		ScreenHeightUnits = ContentWidthUnits / camera.aspect;
		camera.orthographicSize = ScreenHeightUnits / 2;
	}
	
	private void p_ScaleMatchHeight()
	{
		ScreenHeightUnits = ContentHeightUnits;
		ScreenWidthUnits = ContentHeightUnits * camera.aspect;
		camera.orthographicSize = ContentHeightUnits / 2;
	}
	
	/// <summary>
	/// Both candidates are measured against a screen normalised to aspect × 100 by 100. The width
	/// match always equals the screen width and the height match always equals 100, so each test
	/// really asks whether the other axis also covers the screen.
	/// </summary>
	private void ScaleCrop()
	{
		float ratio = 100.0f;
		float matchWidth = camera.aspect * ratio;
		float matchWidthScale = matchWidth / ContentWidthUnits;
		float matchWidthWidth = ContentWidthUnits * matchWidthScale;
		float matchWidthHeight = ContentHeightUnits * matchWidthScale;
		
		float matchHeight = ratio;
		float matchHeightScale = matchHeight / ContentHeightUnits;
		float matchHeightWidth = ContentWidthUnits * matchHeightScale;
		float matchHeightHeight = ContentHeightUnits * matchHeightScale;
		
		// For example, content 4 x 3 on 16:9 gives a 177.8 x 100 screen. The width match's height
		// of 133.3 covers it, but the height match's width of 133.3 falls short, so width is
		// matched. When both cover, the smaller area crops less, and ties go to height.
		if (matchWidthWidth >= matchWidth && matchWidthHeight >= matchHeight)
		{
			if (matchHeightWidth >= matchWidth && matchHeightHeight >= matchHeight)
			{
				if (matchWidthWidth * matchWidthHeight < matchHeightWidth * matchHeightHeight)
				{
					p_ScaleMatchWidth();
				}
				else
				{
					p_ScaleMatchHeight();
				}
			}
			else
			{
				p_ScaleMatchWidth();
			}
		}
		else
		{
			p_ScaleMatchHeight();
		}
	}
	
	/// <summary>
	/// Uses ScaleCrop's measurements with the comparisons reversed to keep all content inside the
	/// screen. For content 4 x 3 on 16:9, the width match's height of 133.3 exceeds 100, so height
	/// is matched and about 5.33 x 3 is shown. When both fit, the larger area wins.
	/// </summary>
	private void p_ScaleLetterbox()
	{
		float ratio = 100.0f;
		float matchWidth = camera.aspect * ratio;
		float matchWidthScale = matchWidth / ContentWidthUnits;
		float matchWidthWidth = ContentWidthUnits * matchWidthScale;
		float matchWidthHeight = ContentHeightUnits * matchWidthScale;
		
		float matchHeight = ratio;
		float matchHeightScale = matchHeight / ContentHeightUnits;
		float matchHeightWidth = ContentWidthUnits * matchHeightScale;
		float matchHeightHeight = ContentHeightUnits * matchHeightScale;
		
		if (matchWidthWidth <= matchWidth && matchWidthHeight <= matchHeight)
		{
			if (matchHeightWidth <= matchWidth && matchHeightHeight <= matchHeight)
			{
				if (matchWidthWidth * matchWidthHeight > matchHeightWidth * matchHeightHeight)
				{
					p_ScaleMatchWidth();
				}
				else
				{
					p_ScaleMatchHeight();
				}
			}
			else
			{
				p_ScaleMatchWidth();
			}
		}
		else
		{
			p_ScaleMatchHeight();
		}
	}
	
	/// <summary>
	/// With extend, the horizontal edges run from x + 1,000,000 to x − 1,000,000 and the vertical
	/// edges likewise around y. Each edge becomes a long guide line instead of stopping at the
	/// corners.
	/// </summary>
	private void p_DrawRect(float x, float y, float halfWidth, float halfHeight, Color color, bool extend)
	{
		float width = extend ? -1000000f : halfWidth;
		float height = extend ? -1000000f : halfHeight;
		
		Gizmos.color = color;
		Gizmos.DrawLine(new Vector3(-width + x, +halfHeight + y, 0), new Vector3(+width + x, +halfHeight + y, 0));
		Gizmos.DrawLine(new Vector3(-width + x, -halfHeight + y, 0), new Vector3(+width + x, -halfHeight + y, 0));
		Gizmos.DrawLine(new Vector3(-halfWidth + x, -height + y, 0), new Vector3(-halfWidth + x, +height + y, 0));
		Gizmos.DrawLine(new Vector3(+halfWidth + x, -height + y, 0), new Vector3(+halfWidth + x, +height + y, 0));
	}
}
