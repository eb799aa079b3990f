/*
 * Pools GBSpawn components through the generic GBPool checkout logic.
 */
using UnityEngine;

namespace Rentavel {
	public class GBSpawnPool : GBPool<GBSpawn> {}
}
