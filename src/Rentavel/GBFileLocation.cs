namespace Rentavel
{
	/// <summary>
	/// GB file location.
	/// </summary>
	public enum GBFileLocation
	{
		/// <summary>
		/// Five roots numbered 0 to 4 by position; Assets is the unset value.
		/// </summary>
		Assets,
		Resources,
		StreamingAssets,
		PersistentData,
		TempData
	}
}
