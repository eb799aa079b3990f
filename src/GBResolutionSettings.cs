using System;
using UnityEngine;
using Rentavel;

/// <summary>
/// Picks the art scale whose content area at that scale is closest to the screen area.
/// </summary>
public class GBResolutionSettings
{
	public const string SettingsFilePath = "Assets/Resources/Settings/GBResolutionSettings.asset";
	
	private int _runtimeScaleIndex = 0;
	private float[] _contentPixels;
	
	/// <summary>
	/// Size of content defined in game units.
	/// </summary>
	public float ContentWidthUnits = 320.0f;
	public float ContentHeightUnits = 480.0f;
	
	/// <summary>
	/// The number of pixels in the art that are equivalent to one game unit.
	/// This is dependent on the texture scale and the camera view.  This
	/// number is also the number of pixels to the bottom tile line.
	/// </summary>
	public float PixelsPerUnitBase = 1.0f;
	
	/// <summary>
	/// The scales available to this project.  Scales must be listed in order from smallest to largest.
	/// </summary>
	public GBTextureScale[] Scales = new GBTextureScale[]
	{
		new GBTextureScale( 1.0f, "@1.0x", 1024 ),
		new GBTextureScale( 2.0f, "@2.0x", 2048 ),
		new GBTextureScale( 4.0f, "@4.0x", 4096 ),
		new GBTextureScale( 4.8f, "@4.8x", 4096 ),
	};
	
	public string PostfixChar = "@";
	
	private static volatile GBResolutionSettings instance;
	
	private GBResolutionSettings() {}

	private static object syncRoot = new object();
	
	private void Initialize()
	{
		_contentPixels = new float[ Scales.Length ];
		
		for( int i=0; i < _contentPixels.Length; i++ )
		{
			// Content area at each scale; with the defaults, scale 2 gives 640 * 960 = 614400
			// pixels.
			_contentPixels[i] = GetPixelWidth(i) * GetPixelHeight(i);
		}
		
		_runtimeScaleIndex = CalculateBestScaleIndexFromScreenDimensions();		
	}
	
	public int ScaleCount() { return Scales.Length; }
	
	/// <summary>
	/// Ordinal 1 is the preferred scale, 2 one step smaller and so on; when that would go below
	/// index 0 it gives index ordinal - 1, the next scale above those already given, so
	/// ordinals 1 to ScaleCount give each index once.
	/// </summary>
	public int GetIndexForOrdinal( int ordinal = 1 ) /* 1, 2, or 3 */
	{
		int relativeIndex = ordinal - 1;
		
		int preferred = GetPreferredIndex();
		int candidateIndex = preferred - relativeIndex;
		
		if( candidateIndex >= 0 ) {
			return candidateIndex;
			
		} else {
			
			// Fall back to available scale
			return preferred - candidateIndex;
		}
	}
	
	/// <summary>
	/// Gets the preferred index based on the screen dimensions.
	/// </summary>
	/// <returns>The preferred index.</returns>
	public int GetPreferredIndex()
	{
		return _runtimeScaleIndex;
	}
	
	public GBTextureScale GetScale( int index ) { return Scales[index]; }
	
	public int GetScaleIndex( float scale )
	{
		for( int i=0; i < Scales.Length; i++ ) {
			if( Scales[i].Scale == scale ) {
				return i;
			}
		}
		throw new Exception( "Scale not found=" + scale );
	}
	
	public float GetPixelsPerUnit( int scaleIndex )	{ return Scales[ scaleIndex ].Scale * PixelsPerUnitBase; }
	
	public float GetPixelWidth( int scaleIndex ) { return ContentWidthUnits * GetPixelsPerUnit( scaleIndex ); }
	
	public float GetPixelHeight( int scaleIndex ) { return ContentHeightUnits * GetPixelsPerUnit( scaleIndex ); }
	
	/// <summary>
	/// Removes the scale postfix from a file of any extension or File object name.
	/// </summary>
	public string StripScalePostfix( string name )
	{
		int postfixSep = name.LastIndexOf( PostfixChar );
		
		if( postfixSep >= 0 ) {
			return name.Substring( 0, name.Length - (name.Length - postfixSep ) );
			
		} else {
			return name;
		}
	}
	
	public string GetScalePostfix( string name )
	{
		// LastIndexOf, so only the final "@" counts as the postfix separator.
		int postfixSep = name.LastIndexOf( PostfixChar );
		
		if( postfixSep >= 0 ) {
			// Found postfix
			return name.Substring( postfixSep );
			
		} else {
			// Didn't have a postfix, so it belongs to the lowest texture scale
			return Scales[0].Postfix;
		}
	}
	
	/// <summary>
	/// Calculates the preferred image scale for screen dimensions.  The resultant scale minimizes the number of
	/// pixels cropped when the image is fit to the screen.
	/// 
	/// This algorithm might only make sense when the image is centered in the view.
	/// </summary>
	/// <returns>The preferred image scale and maintains aspect ratio.</returns>
	/// <param name="screenWidth">Screen width.</param>
	/// <param name="screenHeight">Screen height.</param>
	public float CalculatePreferredImageScaleForScreenDimensions( float screenWidth, float screenHeight )
	{
		float pixels = screenWidth * screenHeight;
		
		int lower_i = -1;
		
		// Searches from the largest area down for the nearest area below the screen; an exact
		// match returns at once.
		for( int i=_contentPixels.Length-1; i >= 0; i-- ) {
			float area = _contentPixels[i];
			
			if( pixels == area ) {
				return Scales[i].Scale;
			} else if( _contentPixels[i] < pixels ) {
				lower_i = i;
				break;
			}
		}
		
		int upper_i = -1;
		
		for( int i=0; i < _contentPixels.Length; i++ ) {
			if( _contentPixels[i] > pixels ) {
				upper_i = i;
				break;
			}
		}
		
		// Screens smaller than every scale take the smallest, larger than every one take the
		// largest.
		if( lower_i == -1 ) {
			return Scales[upper_i].Scale;
		} else if( upper_i == -1 ) {
			return Scales[lower_i].Scale;
		}
		
		// Takes the nearer of the two areas; a tie goes to the larger scale.
		if( pixels - _contentPixels[lower_i] < _contentPixels[upper_i] - pixels ) {
			return Scales[lower_i].Scale;
		} else {
			// Round up by default
			return Scales[upper_i].Scale;
		}
	}
	
	/// <summary>
	/// Calculates the best image scale for screen dimensions.  This algorithm is used internally by
	/// CalculateBestScaleIndexFromScreenDimensions.
	/// </summary>
	/// <returns>The best image scale for screen dimensions.</returns>
	/// <param name="screenWidth">Screen width.</param>
	/// <param name="screenHeight">Screen height.</param>
	private float CalculateBestImageScaleForScreenDimensions( int screenWidth, int screenHeight )
	{
		float imageScale = CalculatePreferredImageScaleForScreenDimensions( screenWidth, screenHeight );
		
		// Snaps to the largest listed scale not above the preferred one; with the Scales order
		// that is the preferred one itself.
		for( int s=Scales.Length-1; s >= 0; s-- ) {
			float scale = Scales[s].Scale;
			
			if( Mathf.Approximately( imageScale, scale ) ) {
				return scale;
				
			} else if( scale < imageScale ) {
				return scale;
			}
		}
		
		return Scales[0].Scale;	// This is the closest supported image scale
	}
	
	// Returns the closest asset scale index that maintains
	// aspect ratio that covers the full screen (no whitespace)
	private int CalculateBestScaleIndexFromScreenDimensions()
	{
		// Uses the screen size at first access; a later resolution change is not picked up.
		float bestImageScale = CalculateBestImageScaleForScreenDimensions( Screen.width, Screen.height );
		return GetScaleIndex( bestImageScale );
	}
	
	public void Save()
	{
	}

	public static GBResolutionSettings Instance
	{
		get 
		{
			if( instance == null ) {
				lock (syncRoot) 
				{
					// Initialized before it is published, so no other thread sees it half made.
					if( instance == null ) {
						GBResolutionSettings settings = CreateDefaultInstance();
						settings.Initialize();
						instance = settings;
					}
				}
			}
			
			return instance;
		}
	}

	public static GBResolutionSettings CreateDefaultInstance()
	{
		return new GBResolutionSettings();
	}
}
