/*
 * Variant whose sprites use the inspector Pivot, centered by default, instead of the pivot stored
 * in the atlas.
 */
using UnityEngine;
using System;

namespace Rentavel {
[Serializable]
public class GBResolutionSelectorPivot : GBResolutionSelector
{
	public Vector2 Pivot = new Vector2(.5f,.5f);
	
	protected override Vector2 GetSpritePivot( GBSpriteData data, GBTextureCacheData cacheData )
	{
		return Pivot;
	}
} // class
} // namespace
