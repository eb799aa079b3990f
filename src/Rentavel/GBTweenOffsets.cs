using System;
using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Per-index changes to tween settings, so the targets in a group get staggered settings: the
	/// target at index n gets n times each offset added.
	/// </summary>
	[Serializable]
	public class GBTweenOffsets
	{
		public Vector4 targetValue = new Vector4();
		public Vector4 targetValueB = new Vector4();
		public int skipFrames = 0;
		public float startOffset = 0;
		public float startDelay = 0;
		public float repeatDelay = 0;
		public float holdDelay = 0;
		public float endDelay = 0;
		public float duration = 0;

		public GBTweenOffsets() {}

		public void Process( GBTweenData data, int multiplier )
		{
			data.targetValue += targetValue * multiplier;
			data.targetValueB += targetValueB * multiplier;
			data.skipFrames += skipFrames * multiplier;
			data.startOffset += startOffset * multiplier;
			data.startDelay += startDelay * multiplier;
			data.repeatDelay += repeatDelay * multiplier;
			data.holdDelay += holdDelay * multiplier;
			data.endDelay += endDelay * multiplier;
			data.duration += duration * multiplier;
		}
	}
}
