/*
 * Holds an ordered list of transforms that GetPath turns into a spline of their world positions.
 * With AutoFill, Awake replaces the list with the components found by ProcessChildComponents.
 * Editor gizmos draw the spline with the chosen easing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rentavel {
	public class GBPath : GBMonoBehaviour {
		public List<Transform> Points;
		public bool EaseIn;
		public bool EaseOut;
		public bool AutoFill = true;
		public EasingType EaseType = EasingType.Linear;
		public bool ShowInEditor = true;
		
		public int Count {
			get {
				int n=0;
				// Counts by enumeration, so the result equals Points.Count.
				foreach(var t in Points)
					n++;
				return n;
			}
		}
		
		public Spline.Path GetPath() {
			Spline.Path path = new Spline.Path();
			Vector3[] pts = new Vector3[Points.Count];
			for(int i=0; i<pts.Length; i++)
				pts[i] = Points[i].position;
			path.path = pts;
			return path;
		}
		
		void OnDrawGizmos() {
			// A spline needs at least two points to draw.
			if (ShowInEditor && Points.Count >= 2)
				Spline.GizmoDraw((Vector3[])GetPath(), 1f, EaseType, EaseIn, EaseOut);
		}
		
		void Awake() {
			if(AutoFill)
			{
				Points.Clear();
				this.gameObject.ProcessChildComponents<Transform>(delegate(Transform p) {
					Points.Add(p);
				});
			}
		}
	}
}
