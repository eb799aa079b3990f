/*
 * A sword wave that picks a pool for each spawn by drawing from SwordTypeSet: 0 for normal swords,
 * 1 for Inigo swords, 2 for masks. The base receives controller.SwordPool as its Pool, but
 * spawning goes through GetPool. The two constructors differ only in whether the start speed is a
 * range or a step generator.
 */
using UnityEngine;

namespace DorriNix
{
	public class PBSteelSwordWave : PBSteelWave
	{
		public const int NORMAL_SWORD = 0;
		public const int INIGO_SWORD = 1;
		public const int MASK = 2;
		
		#region ctor
		public PBSteelSwordWave(Rentavel.GBIntSet swordTypeSet, float duration, int count, Rentavel.GBRange launchDelay,
			Rentavel.GBRange startSpeed, Rentavel.GBRange startAngle, Rentavel.GBRange rotationSpeed,
			Rentavel.GBSpawnPointPool points, PBSteelGameController controller)
			: base (duration, count, launchDelay, startSpeed, startAngle, rotationSpeed, controller.SwordPool, points, controller) {
			SwordTypeSet = swordTypeSet;
		}
		
		public PBSteelSwordWave(Rentavel.GBIntSet swordTypeSet, float duration, int count, Rentavel.GBRange launchDelay,
			Rentavel.GBStepGenerator startSpeed, Rentavel.GBRange startAngle, Rentavel.GBRange rotationSpeed,
			Rentavel.GBSpawnPointPool points, PBSteelGameController controller)
		: base (duration, count, launchDelay, startSpeed, startAngle, rotationSpeed, controller.SwordPool, points, controller) {
			SwordTypeSet = swordTypeSet;
		}
		
		private Rentavel.GBIntSet SwordTypeSet;
		#endregion
		
		protected override PBSteelEnemyPool GetPool() {
			switch(SwordTypeSet.Random()) {
				case (NORMAL_SWORD): 
					return Game.SwordPool;
				case (INIGO_SWORD):
					return Game.InigosSwordPool;
				case (MASK):
					return Game.MaskPool;
			}
			// Any other value drawn also gives masks. A set of {0, 2}, for example, gives a mix of
			// normal swords and masks.
			return Game.MaskPool;
		} 
	}
}
