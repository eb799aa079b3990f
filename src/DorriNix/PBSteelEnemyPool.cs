/*
 * Declares a pool of PBSteelEnemyBase objects, with all pooling behavior inherited from GBPool.
 */
namespace DorriNix
{
	public class PBSteelEnemyPool : Rentavel.GBPool<PBSteelEnemyBase>
	{
	}
}
