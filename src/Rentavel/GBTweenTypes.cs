#region Namespaces
using Rentavel;
using UnityEngine;
#endregion




#region GBTween
namespace Rentavel
{
	#region GBTweenDirection
	/// <summary>
	/// GB tween direction.
	/// </summary>
	public enum GBTweenDirection { To, From, Between }
	#endregion



	#region GBTweenEase
	/// <summary>
	/// GB tween ease.
	/// </summary>
	public delegate float GBTweenEase(float t, float b, float c, float d, float opt1, float opt2);
	#endregion
	


	#region GBTweenMode
	/// <summary>
	/// GB tween mode.
	/// </summary>
	public enum GBTweenMode { Once, Loop, PingPong }
	#endregion
	


	#region GBTweenType
	/// <summary>
	/// GB tween type.
	/// </summary>
	public enum GBTweenType { Position, Rotation, Scale, Color }
	#endregion
	


	#region GBTweenUnits
	/// <summary>
	/// GB tween units.
	/// </summary>
	public enum GBTweenUnits { Time, Speed }
	#endregion
}
#endregion
