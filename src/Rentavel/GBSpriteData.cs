/*
 * Describes a sprite as an asset base path plus a sprite name, deriving paths, cache keys and
 * equality from both. Encode joins the two with a newline, and Decode splits at the first newline
 * to fill both fields again.
 */
using UnityEngine;
using Ext = Rentavel.GBDictionaryExtension;
using System.IO;

namespace Rentavel
{
	[System.Serializable]
	public class GBSpriteData : GBAssetData
	{
		// supported file extensions
		public static readonly string[] RuntimeTextureExtensions = { ".png", ".jpg" };
		public static readonly string[] EditorTextureExtensions = { ".png", ".psd", ".jpg", ".jpeg", ".tga", ".gif", ".bmp", ".tif", ".pict", ".iff" };

		public string spriteName = string.Empty;
		
		private static readonly string SEP = "\n";
		
		public float GetPixelsPerUnit(int scaleIndex)
		{
			return GBResolutionSettings.Instance.GetPixelsPerUnit(scaleIndex);
		}
		/// <summary>
		/// Keeps the directory of basePath and swaps in spriteName plus extension: "a/sheet.png",
		/// "hero" and ".png" give "hero.png" under "a".
		/// </summary>
		public string GetReferenceSpriteBasePath(	string extension )
		{
			// create the image path from old base path by swapping in the spriteName
			return GBFileUtils.AppendToPath( Path.GetDirectoryName( this.basePath ), spriteName + extension );
		}
		/// <summary>
		/// Ignores scaleIndex, so all sprites sharing a base path share one texture key.
		/// </summary>
		public string GetTextureCacheKey(int scaleIndex)
		{
			return this.basePath;
		}
		public string GetSpriteCacheKey(int scaleIndex)
		{
			return this.GetScaledBasePath(scaleIndex, string.Empty) + spriteName;
		}
		public string GetDebugSpriteName(int scaleIndex)
		{
			return spriteName + " (" + GetScalePostfix(scaleIndex) + ")";
		}
		/// <summary>
		/// Counts as empty only when the base data and the sprite name are both empty.
		/// </summary>
		public override bool IsEmpty()
		{
			return base.IsEmpty() && string.IsNullOrEmpty( spriteName );
		}

		public override bool Equals(object obj)
		{
			GBSpriteData other = obj as GBSpriteData;
			if (other == null)
			{
				return false;
			}
			
			return base.Equals(obj) && this.Equals(other);
		}
		public bool Equals( GBSpriteData obj )
		{
			return base.Equals( (GBAssetData)obj ) && (	(spriteName == null) ? (obj.spriteName == null) : spriteName.Equals(obj.spriteName) );
		}
		public override int GetHashCode()
		{
			// A null sprite name contributes 0, leaving just the base hash.
			int h1 = (spriteName == null) ?		0 : spriteName.GetHashCode();
			return base.GetHashCode() ^ h1 ;
		}
		public string Encode()
		{
			// Empty data encodes as an empty string, which Decode turns back into empty fields.
			if (this.IsEmpty())
			{
				return string.Empty;
			}
			return this.basePath + SEP + spriteName;
		}
		public GBSpriteData Decode(string data)
		{
			if (string.IsNullOrEmpty(data))
			{
				this.basePath = string.Empty;
				spriteName = string.Empty;
			}
			else
			{
				int loc = data.IndexOf(SEP);
				this.basePath = data.Substring(0, loc);
				spriteName = data.Substring(loc + 1, data.Length - loc - 1);
			}
			return this;
		}
	}
}
