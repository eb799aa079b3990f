/*
 * Sets up a timed convoy level. CreateEasy sends a reversed steady grunt line along the bottom
 * that pays coins, then appends a faster grunt attack from the left with 0.25 passed to Append.
 * CreateHard adds rotating super soldiers and lengthens every attack.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{	
	public class PBEel_Convoy : PBEelLevel
	{
		public PBEel_Convoy(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Convoy"; }
		
		protected override string GetNameB(){ return "Big Ol' Convoy"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
				
		protected override void CreateEasy()
		{
			Add(
				Attack(GRUNTS, BOTTOM, LAUNCH_STEADY_EASY, SWIM_4, false, true).
				Timed(DURATION_MED).
				Reverse(true).
				ResetPointsOnLaunch().
				Coins(100, true)
			);
			
			Append(
				Attack(GRUNTS, LEFT, LAUNCH_HARD, SWIM_EASY_MED, true, true).
				Timed(DURATION_MED).
				Rotation(ZERO, new GBRange(100,100), new GBRange(2,2))
				, 0.25f
			);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			Append(
				Attack(SUPER_SOLDIERS, LEFT, LAUNCH_EASY, SWIM_EASY, true, true).
				Timed(DURATION_LONG).
				SuperSoldier(SUPER_SOLDER_RECOUP_NORMAL).
				Rotation(ZERO, new GBRange(100,100),  new GBRange(2,2)),
				1.0f
			);
			
			// This runs last so that the easy attacks, set to DURATION_MED earlier, also become
			// DURATION_LONG, matching the super soldier attack.
			ProcessSettings((PBEelAttackSettings settings) =>
			{
				settings.Duration = DURATION_LONG;
			});
		}
    }
}
