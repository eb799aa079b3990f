#region Namespaces
using UnityEngine;
#endregion




#region enum GBVector2FacingDirection
namespace Rentavel
{
	/// <summary>
	/// GB vector2 FacingDirection. Provides enums for all four cardinal directions of user facing.
	/// </summary>
	public enum GBVector2FacingDirection
	{
		/// <summary>
		/// Values step by 90 counter-clockwise, with y up: RIGHT 0, UP 90, LEFT 180, DOWN 270, so
		/// the list order differs from the value order.
		/// </summary>
		UP = 90,
		DOWN = 270,
		LEFT = 180,
		RIGHT = 0,
		Left = LEFT,
		Right = RIGHT
	}
}
#endregion
