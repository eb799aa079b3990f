/*
 * Sets up a timed grunt line launched steadily from the bottom edges. It uses a random reverse
 * flag, a 1 to 5 attack delay and points reset on launch. Its Rotation ranges each have equal
 * ends, so they are fixed values. CreateHard rebuilds the easy attack and then swaps each
 * LaunchDelay to LAUNCH_STEADY_HARD.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{	
	public class PBEel_Conga : PBEelLevel
	{
		public PBEel_Conga(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Conga Line"; }
		
		protected override string GetNameB(){ return "Extreme Line Dance"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
				
		protected override void CreateEasy()
		{
			Add(
				Attack(GRUNTS, BOTTOM_EDGES, LAUNCH_STEADY_MED, SWIM_4, false, true).
				Timed(DURATION_MED).
				Reverse(RandomReverse()).
				AttackDelay(new GBRange(1,5)).
				ResetPointsOnLaunch().
				Rotation(new GBRange(0,0), new GBRange(500,500), new GBRange(2.5f,2.5f), new GBRange(60,60))
			);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			ProcessSettings((PBEelAttackSettings settings) =>
			{
				settings.LaunchDelay = LAUNCH_STEADY_HARD;
			});
		}
    }
}
