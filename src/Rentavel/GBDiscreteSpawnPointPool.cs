using UnityEngine;
using System;
using System.Collections.Generic;

namespace Rentavel {
	// Provides point pool for spawning objects into a set of given discrete positions.
	public class GBDiscreteSpawnPointPool : GBSpawnPointPool 
	{
		/// <summary>
		/// Source list of points; with AutoFill it is rebuilt from child spawn points at Start.
		/// </summary>
		public List<GBSpawnPoint> Points;
		public List<GBSpawnPoint> Pool;
		private int NextIdx;
		public bool AutoFill = true;

		public override int Count { 
			get { return Pool.Count; } 
		}
		
		void Start()
		{
			if(AutoFill)
			{
				Points.Clear();
				this.gameObject.ProcessChildComponents<GBSpawnPoint>(delegate(GBSpawnPoint p) {
					Points.Add(p);
				});
			}
		}
		
		public override void ResetPool ()
		{
			Pool.Clear();
			// Copies into Pool, which CopyTo can only do when Pool already has at least
			// Points.Count slots, so Pool must not be shorter than Points after Clear.
			Points.CopyTo(Pool);
			if (Random)
				Pool.Shuffle<GBSpawnPoint>();
			if (Reverse)
				Pool.Reverse ();
			NextIdx = 0;
		}
		
		// Choose the given point in this sequence, given the
		// current settings.
		public override GBSpawnPoint GetNextPoint ()
		{
			// Running past the end starts a new pass with a fresh order, so points cycle
			// indefinitely.
			if (NextIdx >= Count) {
				ResetPool ();
			}
			return Pool [NextIdx++];
		}
		
		public override void SkipPoints (int count)
		{
			NextIdx += count;
			
			// Carry the overflow into the freshly reset pool.
			if (NextIdx >= Count) {
				// For example, Count 4, NextIdx 3, skipping 3 gives 6, so the new pass starts at
				// index 2.
				int carry = NextIdx - Count;
				ResetPool ();
				NextIdx = carry;
			}
		}
	}
}
