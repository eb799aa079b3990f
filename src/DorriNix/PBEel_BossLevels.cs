/*
 * Boss rounds share one abstract base. The base marks the round type as Boss and names the hard
 * variant by putting "Epic " before the easy name. It also builds CreateHard as CreateEasy plus a
 * hitpoint override. Each concrete boss level supplies only its name and its easy waves.
 * PBEel_BossLevel1 ties the missed-eel penalty to Difficult instead of always returning true.
 * PBEel_BossLevel4 widens the override from the first settings to all of them.
 */
using UnityEngine;

namespace DorriNix
{	
    public abstract class PBEel_BossLevel1Base : PBEelLevel
    {
        public PBEel_BossLevel1Base(PBEelGameController controller) : base(controller){}

		protected override string GetNameB(){ return "Epic " + GetNameA(); }
		
		protected override bool PenaltyForMissedEel()
		{
			return true;
		}
		
		protected override PBEelRoundType GetEelRoundType()
		{
		    return PBEelRoundType.Boss;
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			// This runs after CreateEasy so that the settings it edits already exist. With 0 as
			// the limit, only the first settings visited gets the override.
			SetHitAdvancedHitpointsForWaves(0);
		}
		
		/// <summary>
		/// Counts the settings ProcessSettings hands over, in visiting order, and sets
		/// HitPointsOverride to 17 on those whose position is at most maxWaveIndex. The
		/// post-increment compares before counting. For maxWaveIndex 1, positions 0 and 1 pass
		/// (0&lt;=1, 1&lt;=1), and the third sees 2&lt;=1 and is left alone. A negative value
		/// changes nothing.
		/// </summary>
		protected void SetHitAdvancedHitpointsForWaves(int maxWaveIndex)
		{
			int waveIndex = 0;

			ProcessSettings((PBEelAttackSettings settings) =>
			{
				if(waveIndex++ <= maxWaveIndex)
				{
				    settings.HitPointsOverride = 17;
				}
			});
		}
    }
    
	public class PBEel_BossLevel1 : PBEel_BossLevel1Base
	{
        public PBEel_BossLevel1(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Keep On Tappin'"; }
				
		protected override bool PenaltyForMissedEel()
		{
			return Difficult;
		}
		
		protected override void CreateEasy()
		{
			Add(
				Attack(BOSS, BOSS_1, LAUNCH_INSTANT, BOSS_SWIM_MED, true, true).
				CountAttack(1)
			);
		}
    }
    
	public class PBEel_BossLevel2 : PBEel_BossLevel1Base
	{
        public PBEel_BossLevel2(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Support Group"; }
				
		protected override void CreateEasy()
		{
			Add(
				Attack(BOSS, BOSS_1, LAUNCH_INSTANT, BOSS_SWIM_CRAWL, true, true).
				CountAttack(1).
				Delayed(2)
			);
			
			Append(
				Attack(GRUNTS, GRUNTS_CIRCLE, LAUNCH_HARD, SWIM_MED, true, true).
				CountAttack(15)
			);
		}
    }
    
	public class PBEel_BossLevel3 : PBEel_BossLevel1Base
	{
        public PBEel_BossLevel3(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Inch Worms"; }
				
		protected override void CreateEasy()
		{
			Add(
				Attack(BOSS, BOSS_2, LAUNCH_DOUBLE_BOSS, BOSS_SWIM_CREEP, true, true).
				CountAttack(2).
				SuperSoldier(0.5f, 3)
			);
		}
    }
    
	public class PBEel_BossLevel4 : PBEel_BossLevel1Base
	{
        public PBEel_BossLevel4(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Drive Bys"; }
				
		protected override void CreateEasy()
		{
		    // The first two attacks pass false as the second Warping argument and the last two
		    // pass true. The later attacks get spacings of 2, 4 and 6 as Append's second argument.
		    bool reverse = true;
		    bool children = false;
		    int warpCount = 4;
		    float launchSpacing = 2;
			
			Add(
				Attack(BOSS, BOSS_DRIVE_BYS, LAUNCH_INSTANT, BOSS_SWIM_SPRINT, false, true).
				CountAttack(1).
				Warping(warpCount, children, true)
			);
			
			Append(
				Attack(BOSS, BOSS_DRIVE_BYS, LAUNCH_MED, BOSS_SWIM_SPRINT, false, false).
				CountAttack(1).
				Warping(warpCount, children, true),
				launchSpacing
			);
			
			Append(
				Attack(BOSS, BOSS_DRIVE_BYS, LAUNCH_MED, BOSS_SWIM_SPRINT, false, false).
				CountAttack(1).
				Warping(warpCount, reverse, true),
				launchSpacing * 2
			);
			
			Append(
				Attack(BOSS, BOSS_DRIVE_BYS, LAUNCH_MED, BOSS_SWIM_SPRINT, false, true).
				CountAttack(1).
				Warping(warpCount, reverse, true),
				launchSpacing * 3
			);
		}
		
		protected override void CreateHard()
		{
			CreateEasy();
			
			// Using WaveCount minus one as the limit lets every settings up to the round's wave
			// count take the 17-hitpoint override. With four waves, positions 0 to 3 all pass.
			SetHitAdvancedHitpointsForWaves(Round.WaveCount - 1);
		}
    }
    
	public class PBEel_BossLevel5 : PBEel_BossLevel1Base
	{
        public PBEel_BossLevel5(PBEelGameController controller) : base(controller){}
		
		protected override string GetNameA(){ return "Double Dragons"; }
				
		protected override void CreateEasy()
		{
			Add(
				Attack(BOSS, BOSS_2, LAUNCH_DOUBLE_BOSS, BOSS_SWIM_CRAWL, false, true).
				CountAttack(2)
			);
		}
    }
    
}
