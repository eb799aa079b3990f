/*
 * Sets up a timed grunt level. CreateEasy adds one rectangle-pattern attack that pays 100 coins.
 * CreateHard builds that same attack first and then appends a 32-point circle attack with Lurk
 * settings.
 */
using UnityEngine;

namespace DorriNix
{	
	public class PBEel_Bling : PBEelLevel
	{
		public PBEel_Bling(PBEelGameController controller) : base(controller){}
			
		protected override string GetNameA(){ return "Bling"; }
		
		protected override string GetNameB(){ return "Shiny Bling"; }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}

		protected override void CreateEasy()
		{
			Add(
				Attack(GRUNTS, RECT, LAUNCH_EASY, SWIM_EASY_MED, true, true).
				Timed(DURATION_MED).
				NaturalSwimEasyRect().
				Coins(100)
			);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			Append(
				Attack(GRUNTS, CIRCLE_32, LAUNCH_EASY, SWIM_EASY_MED, true, true).
				Timed(DURATION_MED).
				NaturalSwimEasyCircle().
				Lurk(LURK_DISTANCE_MED, LURK_TIME_DEFAULT, SWIM_MED, 100)
			);
		}
    }
}
