/*
 * Thirty-one easing curves: ten families with In, Out and InOut variants each, valued 0 to 29,
 * then Linear.
 */
#region Namespaces
using UnityEngine;
using Rentavel;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB ease type.
	/// </summary>
	public enum GBEaseType {
		CubicEaseIn,
		CubicEaseOut,
		CubicEaseInOut,
		QuadEaseIn,
		QuadEaseOut,
		QuadEaseInOut,
		QuartEaseIn,
		QuartEaseOut,
		QuartEaseInOut,
		QuintEaseIn,
		QuintEaseOut,
		QuintEaseInOut,
		ExpoEaseIn,
		ExpoEaseOut,
		ExpoEaseInOut,
		SineEaseIn,
		SineEaseOut,
		SineEaseInOut,
		CircEaseIn,
		CircEaseOut,
		CircEaseInOut,
		BackEaseIn,
		BackEaseOut,
		BackEaseInOut,
		BounceEaseIn,
		BounceEaseOut,
		BounceEaseInOut,
		ElasticEaseIn,
		ElasticEaseOut,
		ElasticEaseInOut,
		/// <summary>
		/// Linear is 30, so the default value 0 is CubicEaseIn, not Linear.
		/// </summary>
		Linear
	};
}
