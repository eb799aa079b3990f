using UnityEngine;
using System;
using System.Xml.Serialization;

namespace Rentavel
{
	[Serializable]
	public class GBAtlasFrame
	{
		public string fileName;
		public GBAtlasFrameRect frame;
		public bool rotated;
		public bool trimmed;
		public GBAtlasFrameRect spriteSourceSize;
		public GBAtlasDims sourceSize;

		public GBAtlasFrame()
		{
		}

		public static GBAtlasFramePivot PIVOT_CENTER = new GBAtlasFramePivot(0.5f, 0.5f);

		/**
			Formula from Texture Group
			http://www.codeandweb.com/forum/9/offset-points

			1. To get the actual position of the centre point we will calculate the start position, width and height:
			left = sprite.pos.x
			top = sprite.pos.y
			width = sprite.size.width
			height = sprite.size.height

			center.x = left + (width / 2)
			center.y = top + (height / 2)

			2. To get the vector between original position of the image (before trimming) and the trimmed position we calculate the difference between the actual position of the center and the theoretical position of the center before trimming:
			OffSet_center.x = center.x - (sprite.originalSize.width/2)
			OffSet_center.y = center.y - (sprite.originalSize.height/2)

			3. The source image is flipped during export. This changes the orientation. So you have to invert the direction of the y axis:
			i.e. multiply by -1

			4. To get the new anchor point for the new non-trimmed sprite (i.e. the pivot which is relative to sprite's width and height), we calculate the position of the original centre point relative to the new sprite:
			left = (sprite.originalSize.width/2) + OffSet_center.x
			top = (sprite.originalSize.height/2) + OffSet_center.y
			center.x = left + sprite.size.width/2
			center.y = top + sprite.size.height/2
		*/
		public GBAtlasFramePivot Pivot()
		{
			// If sprite was not trimmed then do not make any corrections
			if (trimmed)
			{
				// All values are in pixels, where spriteSourceSize is the trimmed box inside the
				// untrimmed sourceSize.
				float spriteWidth 	= 	spriteSourceSize.w;
				float spriteHeight 	= 	spriteSourceSize.h;
				
				float left 			= 	spriteSourceSize.x;
				float top 			= 	spriteSourceSize.y;
				
				// Example: source 100x100 with a 50x40 box at (10,20) gives a centre of (35,40)
				// against the untrimmed (50,50), so the offset is (-15,-10).
				Vector2 center 		= 	new Vector2(left + spriteWidth / 2, top + spriteHeight / 2);
				Vector2 notrimCenter= 	new Vector2(sourceSize.w / 2f, sourceSize.h / 2f);
				
				Vector2 offset 		= 	center - notrimCenter;
				// Only x is negated here, even though step 3 of the formula above speaks of the y
				// axis.
				offset.x			*=	-1;

				Vector2 pivot		=	(new Vector2(spriteSourceSize.w / 2f, spriteSourceSize.h / 2f)) + offset;
				// In the example, ((25,20) + (15,-10)) / (50,40) gives a pivot of (0.8, 0.25), as
				// a fraction of the trimmed size.
				pivot.x				/=	spriteSourceSize.w;
				pivot.y				/=	spriteSourceSize.h;
				
				return new GBAtlasFramePivot(pivot.x, pivot.y);
			}
			else
			{
				// Every untrimmed frame shares this one static value.
				return PIVOT_CENTER;
			}
		}
	}
}
