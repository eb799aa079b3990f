using UnityEngine;


namespace Rentavel
{
	public static class GBVector2Extensions
	{


		/// <summary>
		/// Values smaller than this are treated as zero length.
		/// </summary>
		public const float EPSILON = 1.1920929E-07F;
		/// <summary>
		/// This is the factor π/180, matching Mathf.Deg2Rad.
		/// </summary>
		public const float DEG2RAD = 0.0174532924F;


		/// <summary>
		/// Create a vector2 from angle and magnitude.
		/// </summary>
		public static Vector2 CreatePolar( float mag, float degrees )
		{
			float radians = degrees * DEG2RAD;
			Vector2 result;

			result.x = Mathf.Cos(radians) * mag;
			result.y = Mathf.Sin(radians) * mag;

			return result;
		}


		/// <summary>
		/// Create a vector2 from angle and magnitude.
		/// </summary>
		public static Vector2 CreatePolarRad( float mag, float radians )
		{
			Vector2 result;
			
			result.x = Mathf.Cos(radians) * mag;
			result.y = Mathf.Sin(radians) * mag;
			
			return result;
		}


		/// <summary>
		/// Gets the vector2's angle relative to its x axis in radians.
		/// </summary>
		/// <returns>The direction in radians.</returns>
		/// <param name="v">The vector.</param>
		public static float Radians(this Vector2 v)
		{
			return Mathf.Atan2( v.y, v.x );
		}


		/// <summary>
		/// Normalizes the vector and returns it's magnitude.
		/// </summary>
		/// <returns>The get magnitude.</returns>
		/// <param name="v">The direction component.</param>
		public static float NormalizeGetMagnitude(this Vector2 v)
		{
			// v is passed by value, so the caller's vector is not normalized. Only the magnitude
			// is useful to the caller.
			float magnitude = v.magnitude;
			if (magnitude < EPSILON)
			{
				return 0.0f;
			}
			
			float invMagnitude = 1.0f / magnitude;
			v.x *= invMagnitude;
			v.y *= invMagnitude;
			
			return magnitude;
		}
		
		
		/// <summary>
		/// Gets the direction that a character or sprite should be facing when pointing
		/// from its world position to a target's world position.
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="worldPos">Current transform (e.g. transform.position.XY())</param>
		/// <param name="targetWorldPos">Where the current transform is to look at.</param>
		/// <param name="facing">Specify the default facing of the transform's sprite.  Top, Left, Right, Bottom, etc.</param>
		public static Quaternion FaceObject( this Vector2 worldPos, Vector2 targetWorldPos, GBVector2FacingDirection facing )
		{

			Vector2 toTarget = targetWorldPos - worldPos;
			float angleOffset  = (Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg);

			// The enum's integer value is taken as the sprite's default facing angle in degrees,
			// and it is subtracted so that this side points at the target.
			angleOffset  -= (int)facing;

			// The rotation is about the z axis, as used for 2D sprites.
			return Quaternion.AngleAxis( angleOffset, Vector3.forward );
		}
		
		
	}
}
