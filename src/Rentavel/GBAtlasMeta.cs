/*
 * Serializable metadata for a texture atlas; size is the only numeric member, and scale is held as
 * a string.
 */
#region Namespaces
using UnityEngine;
using System;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB atlas meta.
	/// </summary>
	[System.Serializable]
	public struct GBAtlasMeta
	{
		public string app;
		public string version;
		public string image;
		public string format;
		public GBAtlasDims size;
		public string scale;
	}
}
