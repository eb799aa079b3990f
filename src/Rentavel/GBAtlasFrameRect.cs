#region Namespaces
using UnityEngine;
using System;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB atlas frame rect.
	/// </summary>
	[System.Serializable]
	public struct GBAtlasFrameRect
	{
		/// <summary>
		/// Integer origin x, y plus size w, h; field names act as serialized keys.
		/// </summary>
		public int x;
		public int y;
		public int w;
		public int h;
	}
}
