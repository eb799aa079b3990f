/*
 * Sets up a timed grunt attack from a 32-point circle that bursts in the pattern of five 1s then
 * five 2s. It takes a -30 to 30 first Rotation range and uses Pops with INFINITE among its
 * arguments. Minimum boss level is 2. CreateHard rebuilds the easy attack, then sets popShowTime
 * to a 0.5 to 1 range on each processed settings.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{	
	public class PBEel_ZombieHorde : PBEelLevel
	{
        public PBEel_ZombieHorde(PBEelGameController controller) : base(controller){}
			
		protected override string GetNameA(){ return "Zombie Horde"; }
		
		protected override string GetNameB(){ return "Remorseless Zombie Horde"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
		
		public override int MinimumBossLevel()
		{
            return 2;
		}
				
		protected override void CreateEasy()
		{			
			Add(
				
				Attack(GRUNTS, CIRCLE_32, LAUNCH_HARD, SWIM_EASY, true, true).
				Timed(DURATION_MED).
				Burst(false, new int[]{1,1,1,1,1,2,2,2,2,2}).
				Rotation(new GBRange(-30,30), new GBRange(500,500), new GBRange(3,5)).
				Pops(POP_DELAY_NONE, new GBRange(0.75f,1.25f), POP_TIME_VERY_SHORT, SWIM_CREEP, INFINITE, POP_FIRST_DISTANCE_RANGED, POP_ATTACK_DISTANCE_VERY_CLOSE)
			);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();

			ProcessSettings((PBEelAttackSettings settings) =>
			{
				settings.popShowTime = new GBRange(0.5f, 1f);
			});
		}
    }
}
