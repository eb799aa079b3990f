/*
 * Closes the generic GBPool base over PBEnemy, adding no members.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBEnemyPool : GBPool<PBEnemy>
	{
		public PBEnemyPool() {}
	}
}
