/*
 * Sends child eels from a 16-point circle in bursts sized by the pattern 2,2,3,3,4, with Burst's
 * first argument true and a medium natural circle swim. CreateHard keeps that attack and appends a
 * short timed super soldier attack from the rectangle edges. Minimum boss level is 1.
 */
using UnityEngine;

namespace DorriNix
{	
	public class PBEel_LilBiters : PBEelLevel
	{
		public PBEel_LilBiters(PBEelGameController controller) : base(controller){}
			
		protected override string GetNameA(){ return "Li'l Biters"; }
		
		protected override string GetNameB(){ return "Baby Sitting"; }
		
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
				Attack(CHILDREN, CIRCLE_16, LAUNCH_EASY, SWIM_MED, true, true).
				Timed(DURATION_MED).
				Burst(true, new int[]{2,2,3,3,4}).
				NaturalSwimMediumCircle(true)
			);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			Append(
				Attack(SUPER_SOLDIERS, RECT_EDGES, LAUNCH_EASY, SWIM_EASY, true, true).
				Timed(DURATION_SHORT).
				NaturalSwimMediumRect().
				SuperSoldier(SUPER_SOLDER_RECOUP_NORMAL)
			);
		}
    }
}
