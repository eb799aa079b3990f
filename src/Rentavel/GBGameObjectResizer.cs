/*
 * Shrinks this object uniformly at play start so its bounds, children included, fit the screen
 * bounds that the scene's GBAspectSelector reports on the chosen axis or axes; it never enlarges.
 */
using Rentavel;
using UnityEngine;
using System.Diagnostics;

namespace Rentavel
{
	[ExecuteInEditMode]
	public class GBGameObjectResizer : GBMonoBehaviour
	{
		public bool resizeToScreenByWidth = true;
		public bool resizeToScreenByHeight = true;

		void Start()
		{
			// The component runs in edit mode, so this return keeps Start from rescaling the scene
			// while it is being edited.
			if(Application.isEditor && !Application.isPlaying) return;
			p_Resize();
		}

		private void p_Resize()
		{
			if(resizeToScreenByWidth || resizeToScreenByHeight)
			{
				GBAspectSelector adj = FindObjectOfType(typeof(GBAspectSelector)) as GBAspectSelector;
				Bounds ownerExtents = gameObject.GetBoundsIncludingChildren();
				Bounds screenExtents = adj.GetScreenBounds();
				
				float differenceWidth = ownerExtents.size.x - screenExtents.size.x;
				float differenceHeight = ownerExtents.size.y - screenExtents.size.y;
				
				float difference, ownerSize;
				if(resizeToScreenByWidth && resizeToScreenByHeight)
				{
					// With both axes chosen, the axis that overflows by the larger fraction of its
					// size sets the single uniform scale.
					bool byWidth = differenceWidth / ownerExtents.size.x > differenceHeight / ownerExtents.size.y;
					difference = byWidth ? differenceWidth : differenceHeight;
					ownerSize = byWidth ? ownerExtents.size.x : ownerExtents.size.y;
				}
				else if(resizeToScreenByWidth)
				{
					difference = differenceWidth;
					ownerSize = ownerExtents.size.x;
				}
				else
				{
					difference = differenceHeight;
					ownerSize = ownerExtents.size.y;
				}
				
				// Only overflow shrinks. Owner width 20 on a 16-wide screen gives difference 4 and
				// scale (20-4)/20 = 0.8, the screen-to-owner ratio; a smaller object is left as
				// is.
				if(!Mathf.Approximately(difference, 0f) && difference > 0)
				{
					float scale = (ownerSize - difference)/ownerSize;
					// This multiplies the current scale, so each call compounds; only Start calls
					// it.
					transform.localScale *= scale;
				}
			}
		}

		[Conditional("UNITY_EDITOR")]
		private void Reset()
		{
			if(EnforceOnePerGameObject()) return;
			// p_Resize looks up the GBAspectSelector that this check asks for.
			if(EnforceRequiredComponentInScene<GBAspectSelector>()) return;
		}
	}
}
