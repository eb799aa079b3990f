/*
 * Sets up a timed grunt level from the rectangle edges. Each attack combines a random attack
 * delay, a sprint speed passed to PostSwimSpeed, random Rotation ranges and a Squiggle. Minimum
 * boss level is 1. CreateHard keeps the easy attack and appends a second one with LAUNCH_EASY and
 * wider Squiggle ranges: 20–30 and 8–10, against 10–15 and 5–7.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{	
	public class PBEel_CrazySauce : PBEelLevel
	{
		public PBEel_CrazySauce(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Crazy Sauce"; }
		
		protected override string GetNameB(){ return "Spicy Crazy Sauce"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
		
		public override int MinimumBossLevel()
		{
            return 1;
		}
				
		protected override void CreateEasy()
		{
			Add(
				Attack(GRUNTS, RECT_EDGES, LAUNCH_HARD, SWIM_MED, true, true).
				Timed(DURATION_MED).
				AttackDelay(new GBRange(0.75f,1.5f)).
				PostSwimSpeed(SWIM_SPRINT).
				Rotation(new GBRange(-15,15), new GBRange(250,350), new GBRange(1,4)).
				Squiggle(new GBRange(10,15),new GBRange(5,7))
			);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			Append(
				Attack(GRUNTS, RECT_EDGES, LAUNCH_EASY, SWIM_MED, true, true).
				Timed(DURATION_MED).
				AttackDelay(new GBRange(0.75f,1.5f)).
				PostSwimSpeed(SWIM_SPRINT).
				Rotation(new GBRange(-15,15), new GBRange(250,350), new GBRange(1,4)).
				Squiggle(new GBRange(20,30),new GBRange(8,10))				
			);
		}
    }
}
