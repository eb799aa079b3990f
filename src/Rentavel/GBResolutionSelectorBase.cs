using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Puts a sprite chosen for the device's resolution on this object's SpriteRenderer.
	/// Subclasses choose and load the sprite.
	/// </summary>
	[Serializable]
	public abstract class GBResolutionSelectorBase : GBMonoBehaviour
	{
		/// <summary>
		/// The sprite set on this object in the editor.
		/// </summary>
		public GBSpriteData EditorSpriteData = new GBSpriteData();
		/// <summary>
		/// This selector's index among a GBSpriteAnimator's children.
		/// </summary>
		public int AnimatorChildIndex;

		protected bool didSetInitialSprite;
		private GBTextureCache _textureCache;

		/// <summary>
		/// The scene's shared cache, found when first needed, so art loaded before Start uses it
		/// too; one is made under its default name when the scene has none.
		/// </summary>
		protected GBTextureCache textureCache
		{
			get
			{
				if( _textureCache == null )
				{
					_textureCache = FindObjectOfType<GBTextureCache>();
					if( _textureCache == null )
					{
						_textureCache = new GameObject( GBTextureCache.DefaultGameObjectName ).AddComponent<GBTextureCache>();
					}
				}
				return _textureCache;
			}
		}

		protected virtual void Start()
		{
		}

		public abstract void SetSpriteForDeviceResolution( GBSpriteData data );

		public void SetRenderSprite( Sprite sprite )
		{
			SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
			if( spriteRenderer != null )
			{
				spriteRenderer.sprite = sprite;
			}
			didSetInitialSprite = true;
		}

		/// <summary>
		/// Takes the other selector's sprite data and shows it here.
		/// </summary>
		public void Clone( GBResolutionSelector other )
		{
			EditorSpriteData = other.EditorSpriteData;
			SetSpriteForDeviceResolution( EditorSpriteData );
		}
	}
}
