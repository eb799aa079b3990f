/*
 * Sets up a short timed grunt attack from a 32-point circle with Lurk settings. Easy and hard are
 * built separately. Hard uses LAUNCH_HARD and LURK_DISTANCE_HARD where easy uses LAUNCH_MED and
 * LURK_DISTANCE_MED, and the other Lurk arguments stay equal.
 */
using UnityEngine;

namespace DorriNix
{	
	public class PBEel_Lurkers : PBEelLevel
	{
		public PBEel_Lurkers(PBEelGameController controller) : base(controller){}
	
		protected override string GetNameA(){ return "Lurkers"; }
		
		protected override string GetNameB(){ return "Epic Lurkers"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
				
		protected override void CreateEasy()
		{
			Add(
				Attack(GRUNTS, CIRCLE_32, LAUNCH_MED, SWIM_EASY, true, true).
				Timed(DURATION_SHORT).
				Lurk(LURK_DISTANCE_MED, LURK_TIME_DEFAULT, SWIM_MED, 100)
			);
		}
		
		protected override void CreateHard()
		{
			Add(
				Attack(GRUNTS, CIRCLE_32, LAUNCH_HARD, SWIM_EASY, true, true).
				Timed(DURATION_SHORT).
				Lurk(LURK_DISTANCE_HARD, LURK_TIME_DEFAULT, SWIM_MED, 100)
			);			
		}
    }
}
