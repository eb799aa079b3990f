/*
 * Sets up a timed grunt level that spawns from the controller's fountain spawn points. It uses
 * bursts of 2, a fixed attack delay of 1 and fixed Rotation ranges. CreateHard rebuilds the easy
 * attack and then sets LaunchDelay on its settings to a fixed 0.75 range.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{	
	public class PBEel_Love : PBEelLevel
	{
		public PBEel_Love(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "We Heart Buttercup"; }
		
		protected override string GetNameB(){ return "Buttercup Infatuation"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
				
		protected override void CreateEasy()
		{
			Add(
				Attack(GRUNTS, Controller.SpawnPointsFountain, new GBRange(1.25f,1.25f), SWIM_6, true, true).
				Timed(DURATION_MED).
				Burst(2, false).
				AttackDelay(new GBRange(1f,1f)).
				Rotation(new GBRange(0, 0), new GBRange(50,50), new GBRange(2,2))
		    );
			
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			ProcessSettings((PBEelAttackSettings settings) =>
			{
				settings.LaunchDelay = new GBRange(0.75f,0.75f);
			});
		}
    }
}
