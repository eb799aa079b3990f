/*
 * Declares a pool of PBSteelSpark objects, with all pooling behavior inherited from GBPool.
 */
namespace DorriNix
{
	public class PBSteelHitSparkPool : Rentavel.GBPool<PBSteelSpark>
	{
		
	}
}
