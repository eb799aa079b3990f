#region Namespaces
using UnityEngine;
using System;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB image loader callback.
	/// </summary>
	public delegate void GBImageLoaderCallback(Texture2D image, string url, Exception error);
}
