/*
 * Holds one loaded texture with its atlas data, its pixels per unit and the scale index it was
 * loaded for; IsAtlas is true when atlas data is present.
 */
using UnityEngine;

namespace Rentavel {
public class GBTextureCacheData
{
	public Texture2D texture;
	public GBAtlasData atlasData;
	public float pixelsPerUnit;
	public int scaleIndex;
	
	public GBTextureCacheData( Texture2D t, GBAtlasData d, float ppu, int si ) 
	{
		texture = t;
		atlasData = d;
		pixelsPerUnit = ppu;
		scaleIndex = si;
	}
	
	public bool IsAtlas()
	{
		return atlasData != null;
	}
} // class
} // namespace
