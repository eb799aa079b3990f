namespace TextFxDemoScripts
{
	/// <summary>
	/// TARGET_COLOUR is used in the Textnimator Demo class to apply different character colours via its context menu functions
	/// </summary>
	public enum TARGET_COLOUR
	{
		/// <summary>
		/// Implicit values: BLUE 0, GREEN 1, RED 2.
		/// </summary>
		BLUE,
		GREEN,
		RED,
	}
}
