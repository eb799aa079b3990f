/*
 * Keyed store of loaded textures with their atlas data, and of the sprites cut from them, so that
 * resolution selectors load each only once. It owns what it holds: Dispose destroys every cached
 * texture and sprite and empties both maps, always on destroy and on disable when DisposeOnDisable
 * is set. ExecuteInEditMode makes these hooks run outside play mode too.
 */
using UnityEngine;
using System.Collections.Generic;
using Rentavel;

namespace Rentavel {
[ExecuteInEditMode]
public class GBTextureCache : GBMonoBehaviour
{
	public const string DefaultGameObjectName = "_TextureCache";
	
	public bool DisposeOnDisable;
	private Dictionary<string,GBTextureCacheData> textureCache = new Dictionary<string,GBTextureCacheData>();
	private Dictionary<string,Sprite> spriteCache = new Dictionary<string,Sprite>();
	
	public bool ContainsTextureKey( string key ) 
	{
		return textureCache.ContainsKey( key );
	}
	
	public void AddTexture( string key, Texture2D texture, GBAtlasData atlasData, float pixelsPerUnit, int scaleIndex ) 
	{
		AddTexture( key, new GBTextureCacheData( texture, atlasData, pixelsPerUnit, scaleIndex ) );
	}
	
	/// <summary>
	/// Dictionary.Add throws on a key already present, so callers check ContainsTextureKey first;
	/// the same holds for AddSprite and ContainsSpriteKey.
	/// </summary>
	public void AddTexture( string key, GBTextureCacheData data ) 
	{
		textureCache.Add( key, data );
	}
	
	public GBTextureCacheData GetTexture( string key ) 
	{
		return textureCache.Get( key );
	}
	
	public int TextureCount()
	{
		return textureCache.Keys.Count;
	}
	
	public bool ContainsSpriteKey( string key ) 
	{
		return spriteCache.ContainsKey( key );
	}
	
	public void AddSprite( string key, Sprite sprite ) 
	{
		spriteCache.Add( key, sprite );
	}
	
	public Sprite GetSprite( string key ) 
	{
		return spriteCache.Get( key );
	}
	
	public void Dispose()
	{
		foreach( GBTextureCacheData d in textureCache.Values ) { Destroy( d.texture ); }
		textureCache.Clear();
		foreach( Sprite s in spriteCache.Values ) { Destroy( s ); }
		spriteCache.Clear();
	}
	
	private void OnDestroy()
	{
		Dispose();
	}
	
	protected void OnDisable()
	{
		if( DisposeOnDisable ) 
		{
			Dispose();
		}
	}
} 
} // namespace
