/*
 * Pairs a counted super soldier attack from the bottom with a timed grunt attack from the top. The
 * grunt attack bursts in the group pattern 1,1,1,2 and drops coins, and both attacks use the same
 * fixed Rotation ranges. Both appends pass 0f. Minimum boss level is 1.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{	
	public class PBEel_Fire : PBEelLevel
	{
		public PBEel_Fire(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Fire and Rain"; }
		
		protected override string GetNameB(){ return "Magma Storm"; }
		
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
				Attack(SUPER_SOLDIERS, BOTTOM, LAUNCH_MED, SWIM_EASY_MED, true, true).
				CountAttack(8).
				SuperSoldier(SUPER_SOLDER_RECOUP_NORMAL).
				Rotation(ZERO, new GBRange(100,100), new GBRange(2,2))
			);
			
			Append(
				Attack(GRUNTS, TOP, LAUNCH_MED, SWIM_EASY_MED, true, true).
				Timed(DURATION_MED).
				Burst(false, new int[]{1,1,1,2}).
				Coins(10).
				Rotation(ZERO, new GBRange(100,100), new GBRange(2,2))
				, 0f
			);
		}
		
		/// <summary>
		/// This does not call CreateEasy, so it differs from the easy build only in count (16
		/// instead of 8) and coins (50 instead of 10). Edits to the easy waves do not carry over
		/// here.
		/// </summary>
		protected override void CreateHard()
		{
			Add(
				Attack(SUPER_SOLDIERS, BOTTOM, LAUNCH_MED, SWIM_EASY_MED, true, true).
				CountAttack(16).
				SuperSoldier(SUPER_SOLDER_RECOUP_NORMAL).
				Rotation(ZERO, new GBRange(100,100), new GBRange(2,2))
			);
			
			Append(
				Attack(GRUNTS, TOP, LAUNCH_MED, SWIM_EASY_MED, true, true).
				Timed(DURATION_MED).
				Burst(false, new int[]{1,1,1,2}).
				Coins(50).
				Rotation(ZERO, new GBRange(100,100), new GBRange(2,2))
				, 0f
			);
		}
    }
}
