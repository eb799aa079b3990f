/*
 * Three award kinds, Heart, Peanut and Coins, implicitly numbered 0 to 2.
 */
namespace DorriNix
{
	public enum PBStrengthAwardType {
		Heart,
		Peanut,
		Coins
	}
}
