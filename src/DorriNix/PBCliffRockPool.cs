using UnityEngine;
using Rentavel;

namespace DorriNix {
	/// <summary>
	/// PB cliff rock pool.
	/// </summary>
	public class PBCliffRockPool : GBPool<PBCliffRock> {

		/// <summary>
		/// Adds nothing to the generic pool; it fixes the item type for the rock generator.
		/// </summary>
		public PBCliffRockPool () {}
	}
}
