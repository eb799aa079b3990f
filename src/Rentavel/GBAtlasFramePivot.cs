/*
 * Stores a frame pivot as two plain floats, built from two floats or from a Vector2.
 */
using UnityEngine;
using System;

namespace Rentavel
{
	[Serializable]
	public struct GBAtlasFramePivot
	{
		public float x;
		public float y;

		public GBAtlasFramePivot(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public GBAtlasFramePivot(Vector2 v)
		{
			this.x = v.x;
			this.y = v.y;
		}
	}
}
