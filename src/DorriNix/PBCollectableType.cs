/*
 * Two collectable kinds, Coin and Heart, numbered implicitly from zero.
 */
namespace DorriNix {
	public enum PBCollectableType {
		Coin,
		Heart
	}
	
}
