/*
 * Pool of eel enemies built on GBPool.
 */
using UnityEngine;

namespace DorriNix
{
	public class PBEelEnemyPool : Rentavel.GBPool<PBEelEnemy>
	{

	}
}
