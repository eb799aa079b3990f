/*
 * Emulates 3D ForceMode on a Rigidbody2D by scaling the vector passed to AddForce, so one physics
 * step gives the intended impulse or velocity change.
 */
using UnityEngine;


namespace Rentavel
{
	public static class GBRidgidBody2DExtensions
	{
		
		/// <summary>
		/// Get 1 / Time.fixedDeltaTime
		/// 
		/// </summary>
		public static float InverseFixedDeltaTime()
		{
			return 1.0f / Time.fixedDeltaTime;
		}
		
		
		public static void AddForce( this Rigidbody2D value, Vector2 force, ForceMode forceMode )
		{
			switch (forceMode)
			{
			case ForceMode.Force:
				value.AddForce(force);
				break;
			case ForceMode.Impulse:
				value.AddForce(force / Time.fixedDeltaTime);
				break;
			case ForceMode.Acceleration:
				value.AddForce(force * value.mass);
				break;
			case ForceMode.VelocityChange:
				// Example: mass 2, fixedDeltaTime 0.02, force (1,0) applies (100,0), which over
				// one step changes velocity by 1.
				value.AddForce(force * value.mass / Time.fixedDeltaTime);
				break;
			}
		}
		
	}
}
