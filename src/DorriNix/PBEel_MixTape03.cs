/*
 * Builds its round by mixing the rounds of PBEel_Lurkers and PBEel_Love. Each round comes from a
 * fresh level instance that shares this Controller. CreateHard is identical to CreateEasy, and the
 * minimum boss level is 5.
 */
using UnityEngine;

namespace DorriNix
{	
	public class PBEel_MixTape03 : PBEelLevel
	{
		public PBEel_MixTape03(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Mix Tape 3"; }
		
		protected override string GetNameB(){ return "Epic Jam 3"; }
		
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
			Mix(new PBEel_Lurkers(Controller).GetRound());
			Mix(new PBEel_Love(Controller).GetRound());
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
		}
    }
}
