/*
 * Builds its round by mixing the rounds of PBEel_SuperSoldiers and PBEel_Whirlpool. Each round
 * comes from a fresh level instance that shares this Controller. CreateHard is identical to
 * CreateEasy, and the minimum boss level is 5.
 */
using UnityEngine;

namespace DorriNix
{	
	public class PBEel_MixTape01 : PBEelLevel
	{
		public PBEel_MixTape01(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Mix Tape 1"; }
		
		protected override string GetNameB(){ return "Epic Jam 1"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
		
		public override int MinimumBossLevel()
		{
            return 5;
		}
				
		protected override void CreateEasy()
		{	
			Mix(new PBEel_SuperSoldiers(Controller).GetRound());
			Mix(new PBEel_Whirlpool(Controller).GetRound());
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
		}
    }
}
