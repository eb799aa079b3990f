/*
 * Holds a sprite atlas's frame entries and size metadata and converts a named frame's rectangle,
 * pivot and alignment into Unity values. Every lookup scans the frames in order by exact file
 * name. GetFrame throws when no name matches, so Contains can be tested first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Rentavel
{
	[Serializable]
	public class GBAtlasData
	{
		public List<GBAtlasFrame> frames;
		public GBAtlasMeta meta;

		public GBAtlasData()
		{
			frames = new List<GBAtlasFrame>();
			meta = new GBAtlasMeta();
		}

		public Rect GetUnityRect(string frameName)
		{
			return p_ConvertToUnityRect(GetFrame(frameName).frame);
		}

		public Vector2 GetUnityPivot(string frameName)
		{
			GBAtlasFramePivot pivot = GetFrame(frameName).Pivot();
			return new Vector2(pivot.x, pivot.y);
		}

		public int GetUnityAlignment(string frameName)
		{
			bool trimmed = GetFrame(frameName).trimmed;
			// A trimmed frame gives 9 and an untrimmed one gives 0.
			return trimmed ? 9 : 0;
		}

		public bool Contains(string frameName)
		{
			for (int i = 0; i < frames.Count; i++)
			{
				if (frames[i].fileName.Equals(frameName))
					return true;
			}
			return false;
		}

		public GBAtlasFrame GetFrame(string frameName)
		{
			// When several frames share a name, the first one wins.
			for (int i = 0; i < frames.Count; i++)
			{
				if (frames[i].fileName.Equals(frameName))
					return frames[i];
			}

			throw new Exception("Atlas frame not found for sprite="+frameName);
		}

		private Rect p_ConvertToUnityRect(GBAtlasFrameRect rect)
		{
			// Flips y from a top origin to Unity's bottom origin. In an atlas 512 high, a frame at
			// y 100 with height 50 gets 512 - 150 = 362.
			int unityY = meta.size.h - (rect.y + rect.h);
			return new Rect(rect.x, unityY, rect.w, rect.h);
		}
	}
}
