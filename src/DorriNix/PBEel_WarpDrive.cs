/*
 * Sends four single-eel grunt attacks from the top, right, left and bottom, with four warps each.
 * The top and bottom attacks warp vertically and the side attacks warp horizontally. One random
 * reverse flag is drawn per build and alternated, so top and left share it while right and bottom
 * get its opposite. CreateHard rebuilds these and turns every processed attack into super soldiers
 * with the normal recoup.
 */
using UnityEngine;

namespace DorriNix
{	
	public class PBEel_WarpDrive : PBEelLevel
	{
		public PBEel_WarpDrive(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Warp Drive"; }
		
		protected override string GetNameB(){ return "Warp 10"; }
		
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
			int warpCount = 4;
			
			bool reverse = RandomReverse();
			
			Add(Attack(GRUNTS, TOP, LAUNCH_INSTANT, SWIM_WARP, false, true).Warping(warpCount, VERTICAL, false).Reverse(reverse).CountAttack(1));
			Append(
				Attack(GRUNTS, RIGHT, LAUNCH_INSTANT, SWIM_WARP, false, true).Warping(warpCount, HORIZONTAL, false).Reverse(!reverse).CountAttack(1));
			Append(
				Attack(GRUNTS, LEFT, LAUNCH_INSTANT, SWIM_WARP, false, true).Warping(warpCount, HORIZONTAL, false).Reverse(reverse).CountAttack(1));
			Append(
				Attack(GRUNTS, BOTTOM, LAUNCH_INSTANT, SWIM_WARP, false, true).Warping(warpCount, VERTICAL, false).Reverse(!reverse).CountAttack(1));
			
			WaitForPreviousWaveToComplete(Round);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			ProcessSettings((PBEelAttackSettings settings) =>
			{
				settings.Enemies = SUPER_SOLDIERS;
				
				settings.SuperSoldier(SUPER_SOLDER_RECOUP_NORMAL);
			});
		}
    }
}
