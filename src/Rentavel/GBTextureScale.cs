/*
 * Holds one texture scale level: a scale factor, a postfix string and a maximum texture size, all
 * set together by the constructor.
 */
using UnityEngine;
using System;
using Ext = Rentavel.GBDictionaryExtension;

namespace Rentavel
{
	// stores information about a texture scale level
	[Serializable]
	public class GBTextureScale
	{
		public float Scale;
		public string Postfix;
		public int MaxTextureSize;

		public GBTextureScale(float scale, string postfix, int maxTextureSize)
		{
			Scale = scale;
			Postfix = postfix;
			MaxTextureSize = maxTextureSize;
		}
	}
}
