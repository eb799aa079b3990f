/*
 * Declares a pool of PBSteelMissedSword objects, with all pooling behavior inherited from GBPool.
 */
namespace DorriNix
{
	public class PBSteelMissedSwordPool : Rentavel.GBPool<PBSteelMissedSword>
	{
		
	}
}
