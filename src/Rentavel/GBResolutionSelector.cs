/*
 * Picks and shows a sprite for the device's resolution. SetSpriteForDeviceResolution tries each
 * scale in the settings' preference order and uses the first sprite that loads. Loading searches
 * the locations in order for an atlas file and a matching texture, then cuts the sprite out with
 * Sprite.Create, reusing textures and sprites from textureCache when one is set.
 */
using UnityEngine;
using System;
using System.IO;
using Rentavel;

namespace Rentavel {
[Serializable]
public class GBResolutionSelector : GBResolutionSelectorBase
{
	/// <summary>
	/// Searched in this order; the first location that holds both a readable atlas and a matching
	/// texture wins.
	/// </summary>
	static GBFileLocation[] searchPath = 
	{ 
		GBFileLocation.TempData,
		GBFileLocation.PersistentData,
		GBFileLocation.StreamingAssets,
		GBFileLocation.Resources
	};
	
	public GBResolutionSelector() {}
	
	protected override void Start()
	{
		base.Start();
		Initialize();
	}
		
	/// <summary>
	/// Runs only in play mode and only if no sprite has been set yet, showing the sprite for
	/// EditorSpriteData.
	/// </summary>
	public void Initialize()
	{
		if( Application.isPlaying && !didSetInitialSprite )
		{
			SetSpriteForDeviceResolution( EditorSpriteData );
		}
	}
	
	public override void SetSpriteForDeviceResolution( GBSpriteData data )
	{
		Sprite s = null;
		
		if( data != null && !data.IsEmpty() )
		{
			// Ordinals run from 1 to ScaleCount and map to scale indices; e.g. with three scales
			// it tries 1, 2, 3 and stops at the first sprite found. Null or empty data, or no hit,
			// sets a null sprite.
			for( int n=1; s==null && n<=GBResolutionSettings.Instance.ScaleCount(); n++ ) 
			{
				int i = GBResolutionSettings.Instance.GetIndexForOrdinal( n );
				s = p_TryLoadSprite( data, i );
			}
		}
		
		SetRenderSprite( s );
	}
	
	private Sprite p_TryLoadSprite( GBSpriteData data, int scaleIndex )
	{
		Sprite s = null;
		GBTextureCacheData d = null;
		string key = data.GetTextureCacheKey(scaleIndex);
		
		// Without a cache, every call reloads the files and builds a new texture and sprite.
		if( textureCache != null && textureCache.ContainsTextureKey(key) )
		{
			d = textureCache.GetTexture( key );
		}
		else
		{
			for( int n=0; d==null && n<searchPath.Length; n++ ) 
			{
				GBFileLocation location = searchPath[n];
				string relPath = GBFileUtils.GetUnityRelativePath( data.GetScaledBasePath(scaleIndex,GBSpriteData.RuntimeTextureExtensions[0]) );
				GBFile<GBAtlasData> atf = new GBFile<GBAtlasData>( relPath, location );
				
				// If the atlas loads but no texture extension matches here, d stays null and the
				// search moves on to the next location.
				if( atf.Load( GBEncodeFormat.BinaryString ) ) 
				{				
					for( int x=0; d==null && x<GBSpriteData.RuntimeTextureExtensions.Length; x++ )
					{	
						string imgPath = GBFileUtils.GetUnityRelativePath( data.GetScaledBasePath(scaleIndex,GBSpriteData.RuntimeTextureExtensions[x]) );
						GBFile<Texture2D> tf = new GBFile<Texture2D>( imgPath, location ); 
						
						if( tf.Load() ) 
						{
							tf.data.name = tf.unityAbsolutePath;
							d = new GBTextureCacheData( tf.data, atf.data, data.GetPixelsPerUnit(scaleIndex), scaleIndex );
							if( textureCache != null ) { textureCache.AddTexture( key, d ); }
						}
					}
				}
				else if( atf.error != null && atf.error.GetType() != typeof(GBFileNotFoundException) )
				{
					// A missing atlas file only moves the search on; any other load error aborts
					// with an IOException.
					throw new IOException("Error loading file="+atf.unityAbsolutePath+"; "+atf.error );
				}
			}
		}
		
		if( d != null )
		{
			string skey = data.GetSpriteCacheKey(scaleIndex);

			if( textureCache != null && textureCache.ContainsSpriteKey(skey) )
			{
				s = textureCache.GetSprite(skey);
			}
			else
			{
				// The rectangle comes from the atlas entry for spriteName, and the pivot comes
				// from GetSpritePivot, which subclasses can override.
				s = Sprite.Create(d.texture, d.atlasData.GetUnityRect(data.spriteName), GetSpritePivot(data, d), d.pixelsPerUnit);
				s.name = data.GetDebugSpriteName(d.scaleIndex);
				if( textureCache != null ) { textureCache.AddSprite( skey, s ); }
			}
		}
		
		return s;
	}
	
	protected virtual Vector2 GetSpritePivot( GBSpriteData data, GBTextureCacheData cacheData )
	{
		return cacheData.atlasData.GetUnityPivot( data.spriteName );
	}
} // class
} // namespace
