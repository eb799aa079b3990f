// Stand-in for the spline plug-in that GBPath draws with: a path of points, and an editor gizmo
// drawing that the stand-in leaves empty (no editor here).
using UnityEngine;

public class Spline
{
	public class Path
	{
		public Vector3[] path;

		public static explicit operator Vector3[](Path p) { return p.path; }
	}

	public static void GizmoDraw(Vector3[] pts, float t, EasingType easingType, bool easeIn, bool easeOut) { }
}
