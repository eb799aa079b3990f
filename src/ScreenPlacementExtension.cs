/*
 * Places a transform at one of nine screen anchor points, optionally inset by a pixel offset, at
 * its current depth in front of a camera. Every GameObject and Transform overload forwards to
 * DoScreenPlacement, with the offset defaulting to zero and the camera to Camera.main.
 */
using UnityEngine;


public static class ScreenPlacementExtension {

	// for game objects
	public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	// for transform
	public static void ScreenPlacement(this Transform target, ScreenPosition position) {	
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
			
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
		Vector3 location = Vector3.zero;
				
		// ScreenToWorldPoint takes depth from the camera. This z difference gives that depth only
		// while the camera faces along +z, and it keeps the object's world z unchanged.
		float distanceFromCameraPlane = -renderingCamera.transform.position.z + target.position.z;
		
		
		// Offsets point inward: x from the left or right edge, y from the top or bottom. In the
		// middle column x shifts right, and in the middle row y shifts down. Screen.width/2 is
		// integer division, so 1025 gives 512. For example, UpperRight with offset (10, 20) on an
		// 800 x 600 screen maps pixel (790, 580).
		switch(position) {
		case ScreenPosition.UpperLeft:		
			location = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height- pixelsFromEdge.y, distanceFromCameraPlane));
			break;
			
		case ScreenPosition.UpperMiddle:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height- pixelsFromEdge.y, distanceFromCameraPlane));
			break;
		
		case ScreenPosition.UpperRight:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, Screen.height-pixelsFromEdge.y, distanceFromCameraPlane));
			break;
			
		case ScreenPosition.Left:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height/2-pixelsFromEdge.y, distanceFromCameraPlane));
			break;
			
		case ScreenPosition.Middle:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2+pixelsFromEdge.x, Screen.height/2-pixelsFromEdge.y, distanceFromCameraPlane));
			break;
		
		case ScreenPosition.Right:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, Screen.height/2-pixelsFromEdge.y, distanceFromCameraPlane));
			break;
			
		case ScreenPosition.LowerLeft:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCameraPlane));
			break;
			
		case ScreenPosition.LowerMiddle:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2+pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCameraPlane));
			break;
		
		case ScreenPosition.LowerRight:
			location = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width-pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCameraPlane));
			break;
		}
		
		// A position with no case leaves location at zero, which moves the target to the world
		// origin.
		target.transform.position = location;
	}
	
}
