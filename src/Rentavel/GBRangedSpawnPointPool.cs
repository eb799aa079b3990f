/*
 * Generates spawn points on the straight line from Begin to End. Position and Euler rotation are
 * interpolated by one alpha. With SegmentCount of zero or less the pool is continuous and alpha is
 * random. Otherwise alpha comes from a queue of segment indexes that ResetPool refills, shuffles
 * or reverses. GetNextPoint reuses one generated child object, so a caller must read its transform
 * before asking for the next point.
 */
using Rentavel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentavel
{
	public class GBRangedSpawnPointPool : GBSpawnPointPool
	{
		public Transform Begin = null;
		public Transform End = null;		
		public int SegmentCount;

		List<int> Indexes = new List<int> ();
		GBSpawnPoint ReturnedPoint = null;
		
		public override int Count { 
			// Continuous mode reports int.MaxValue because it never runs out.
			get { return SegmentCount <= 0 ? int.MaxValue : SegmentCount; } 
		}

		public float Width {
			get {
				return Mathf.Abs (End.position.x - Begin.position.x);
			}
		}

		public float Height {
			get {
				return Mathf.Abs (Begin.position.y - End.position.y);
			}
		}

		public float Length {
			get {
				return (End.position - Begin.position).magnitude;
			}
		}

		public void SetSegmentLength (float len) 
		{
			if (len <= 0) {
				SegmentCount = 0;
			} else {
				// With Length 10 and len 3, the count is floor(3.33) = 3. With len 20 the floor is
				// 0, so the count is raised to the minimum of 1.
				SegmentCount = Mathf.FloorToInt (Length / len);
				if (SegmentCount <= 0)
					SegmentCount = 1;				
			}

			ResetPool ();
		}

		public void SetContinuous () {
			SetSegmentLength (0);
		}

		public bool IsContinuous () {
			return SegmentCount <= 0;
		}

		public override void ResetPool ()
		{
			Indexes.Clear ();
			if (!IsContinuous ()) {
				// Indexes are stored in descending order because GetNextIndex pops from the end.
				// With 3 segments the list is [2,1,0], giving 0, 1, 2. Reverse makes it [0,1,2],
				// giving 2, 1, 0.
				for (int i = SegmentCount - 1; i >= 0; i--) {
					Indexes.Add (i);
				}
				
				
				if (Random)
					Indexes.Shuffle<int> ();
				if (Reverse) {
					Indexes.Reverse ();
				}
			}
		}
		
		public override GBSpawnPoint GetNextPoint ()
		{
			// The point is created once, parented under this pool, and moved on every call.
			if (ReturnedPoint == null) {
				GameObject generated = new GameObject ("_GeneratedSpawnPoint");
				ReturnedPoint = generated.AddComponent<GBSpawnPoint> ();
				generated.transform.parent = transform;
			}

			// Index over SegmentCount - 1 spreads points end to end; with 4 segments alpha is 0,
			// 1/3, 2/3, 1. One segment gives its one point at Begin.
			float alpha = IsContinuous () ? UnityEngine.Random.Range(0.0f, 1.0f) : GetNextIndex () / Mathf.Max(SegmentCount - 1.0f, 1.0f);
			ReturnedPoint.transform.position = Vector3.Lerp (Begin.position, End.position, alpha);
			ReturnedPoint.transform
				.SetRotation (Vector3.Lerp (Begin.rotation.eulerAngles, End.rotation.eulerAngles, alpha), Space.Self);
			
			return ReturnedPoint;
		}
		
		int GetNextIndex ()
		{
			// An exhausted queue refills itself, so the index sequence wraps around.
			if (Indexes.Count == 0) {
				ResetPool ();
			}
			int rtn = Indexes [Indexes.Count - 1];
			Indexes.RemoveAt (Indexes.Count - 1);
			return rtn;
		}
		
		public override void SkipPoints (int count)
		{
			if(!IsContinuous())
			{
				
				while (count-- > 0) {
					GetNextIndex ();
				} 
			}
		}
	}
}
