#region Namespaces
using UnityEngine;
using System;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB atlas dims.
	/// </summary>
	[System.Serializable]
	public struct GBAtlasDims
	{
		/// <summary>
		/// Field names act as the serialized keys; renaming w or h breaks stored data.
		/// </summary>
		public int w;
		public int h;
	}
}
