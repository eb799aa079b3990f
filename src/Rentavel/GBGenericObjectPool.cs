/*
 * Pools GBGenericPooledItem components through the generic GBPool checkout logic.
 */
using UnityEngine;

namespace Rentavel {
	public class GBGenericObjectPool : GBPool<GBGenericPooledItem> {}
}
