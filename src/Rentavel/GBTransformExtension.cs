/*
 * Position, scale and rotation setters for Transform. Space.Self works on the parent-relative
 * localPosition and Space.World on position. The single- and two-axis setters read the current
 * vector, change only the named components and write the whole vector back. They do this because a
 * component of the Vector3 struct returned by the property cannot be assigned in place.
 */
using UnityEngine;


namespace Rentavel
{
	public static class GBTransformExtension
	{
		
		public static void TranslatePosition( this Transform t, 
		                                     float xDelta, 
		                                     float yDelta = 0.0f, 
		                                     float zDelta = 0.0f, 
		                                     Space space = Space.Self)
		{
			
			if (space == Space.Self)
			{
				// Self here means the parent's space, not the transform's own rotated axes that
				// Transform.Translate would use.
				Vector3 pos = t.localPosition;
				pos.x += xDelta;
				pos.y += yDelta;
				pos.z += zDelta;
				t.localPosition = pos;
			}
			else
			{
				Vector3 pos = t.position;
				pos.x += xDelta;
				pos.y += yDelta;
				pos.z += zDelta;
				t.position = pos;
			}
		}
		
		
		public static void TranslatePosition(this Transform t, Vector3 delta, Space space = Space.Self)
		{
			
			if (space == Space.Self)
			{
				t.localPosition += delta;
			}
			else
			{
				t.position += delta;
			}
		}
		
		
		public static void SetPosition( this Transform t, float x, float y, float z, Space space = Space.Self )  
		{
			// All three components are overwritten, so the zero start does not matter.
			Vector3 newPos = new Vector3();
			newPos.x = x;
			newPos.y = y;
			newPos.z = z;
			
			// Delegates to the Vector3 overload so the Space choice is made in one place.
			SetPosition( t, newPos, space );
		}
		
		
		public static void SetPosition( this Transform t, Vector3 pos, Space space = Space.Self )  
		{
			// Any value other than World, including Self, writes localPosition.
			if (Space.World == space)
			{
				t.position = pos;
			}
			else
			{
				t.localPosition = pos;
			}
		}
		
		
		
		public static void SetPositionX( this Transform t, float x, Space space = Space.Self )  
		{
			
			if (Space.World == space)
			{
				Vector3 newPos = t.position;
				newPos.x = x;
				t.position = newPos;
			}
			else
			{
				Vector3 newPos = t.localPosition;
				newPos.x = x;
				t.localPosition = newPos;
			}
		}
		
		
		public static void SetPositionY( this Transform t, float y, Space space = Space.Self )  
		{
			if (Space.World == space)
			{
				Vector3 newPos = t.position;
				newPos.y = y;
				t.position = newPos;
			}
			else
			{
				Vector3 newPos = t.localPosition;
				newPos.y = y;
				t.localPosition = newPos;
			}
		}
		
		
		public static void SetPositionZ( this Transform t, float z, Space space = Space.Self )  
		{
			if (Space.World == space)
			{
				Vector3 newPos = t.position;
				newPos.z = z;
				t.position = newPos;
			}
			else
			{
				Vector3 newPos = t.localPosition;
				newPos.z = z;
				t.localPosition = newPos;
			}
			
		}
		
		
		/// <summary>
		/// z keeps its current value in either space.
		/// </summary>
		public static void SetPositionXY( this Transform t, float x, float y, Space space = Space.Self )  
		{
			if (Space.World == space)
			{
				Vector3 newPos = t.position;
				newPos.x = x;
				newPos.y = y;
				t.position = newPos;
			}
			else
			{
				Vector3 newPos = t.localPosition;
				newPos.x = x;
				newPos.y = y;
				t.localPosition = newPos;
			}
		}
		
		
		public static void SetPositionXY( this Transform t, Vector3 pos, Space space = Space.Self )  
		{
			// Only x and y of pos are used; for example pos (1,2,9) on a transform at z 5 leaves z
			// at 5.
			SetPositionXY( t, pos.x, pos.y, space );
		}
		
		
		/// <summary>
		/// Always local scale; there is no Space option, and all three axes are replaced.
		/// </summary>
		public static void SetScale( this Transform t, float x, float y, float z)  
		{
			Vector3 scale = t.localScale;
			scale.x = x;
			scale.y = y;
			scale.z = z;
			t.localScale = scale;
		}


		/// <summary>
		/// Resets the rotation and then rotates the transform by the given Euler angles.
		/// </summary>
		public static void SetRotation( this Transform t, float x, float y, float z, Space space = Space.Self )  
		{
			// Setting world rotation to identity first makes the result absolute rather than added
			// to the old rotation. Local and world axes then coincide, so either Space gives world
			// rotation Euler(x,y,z), whatever the parent's rotation.
			t.rotation = Quaternion.identity;
			t.Rotate( x, y, z, space );
		}
		
		public static void SetRotation( this Transform t, Vector3 eulerAngles, Space space = Space.Self )  
		{
			// Same reset-then-rotate as the float overload, giving world rotation equal to
			// eulerAngles.
			t.rotation = Quaternion.identity;
			t.Rotate( eulerAngles, space );
		}
	}
}
