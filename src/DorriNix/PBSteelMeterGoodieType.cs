/*
 * Two goodie kinds with implicit values, CHEST as 0 and HEART as 1.
 */
namespace DorriNix
{
	public enum PBSteelMeterGoodieType
	{
		CHEST,
		HEART
	}
}
