/*
 * Sets up a timed grunt attack from a 32-point circle with a random Swirl and Lurk settings.
 * Minimum boss level is 2. Easy and hard are built separately: hard swaps LAUNCH_MED for
 * LAUNCH_HARD and passes 0.6 instead of 0.4 to both RandomSwirl arguments.
 */
using UnityEngine;

namespace DorriNix
{	
	public class PBEel_Whirlpool : PBEelLevel
	{
		public PBEel_Whirlpool(PBEelGameController controller) : base(controller){}
			
		protected override string GetNameA(){ return "Whirlpool"; }
		
		protected override string GetNameB(){ return "Black Hole"; }
		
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
				Attack(GRUNTS, CIRCLE_32, LAUNCH_MED, SWIM_MED, true, true).
				Timed(DURATION_MED).
				Swirl(RandomSwirl(0.4f,0.4f)).
				Lurk(LURK_DISTANCE_MED, LURK_TIME_DEFAULT, SWIM_HARD, 100)
			);
		}
		
		protected override void CreateHard()
		{
			Add(
				Attack(GRUNTS, CIRCLE_32, LAUNCH_HARD, SWIM_MED, true, true).
				Timed(DURATION_MED).
				Swirl(RandomSwirl(0.6f,0.6f)).
				Lurk(LURK_DISTANCE_MED, LURK_TIME_DEFAULT, SWIM_HARD, 100)
			);			
		}
    }
}
