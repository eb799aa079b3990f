/*
 * Chooses each round's level. Boss rounds and normal rounds draw from separate bags that are
 * refilled and shuffled when empty. Pop draws from the end of a bag and sets aside levels whose
 * minimum boss level is above the current boss round number. It returns those to the bag and marks
 * the drawn level difficult during epic levels.
 */
using System.Collections.Generic;
using Rentavel;

namespace DorriNix
{
	public class PBEelEnemyGenerator
	{
		/// <summary>
		/// Bags drawn without replacement until empty.
		/// </summary>
		private List<PBEelLevel> Rounds = new List<PBEelLevel>();
		private List<PBEelLevel> BossRounds = new List<PBEelLevel>();
		private PBEelGameController Controller;
		/// <summary>
		/// Scratch list reused by Pop and emptied on each call.
		/// </summary>
		private List<PBEelLevel> skipped = new List<PBEelLevel>();
		/// <summary>
		/// Counts refills made during epic levels; from the second refill on, MissedClicksPerEel is
		/// set to 1.
		/// </summary>
		private int epicLevelRefillCount;

		public PBEelEnemyGenerator(PBEelGameController controller) 
		{
			Controller = controller;
		}

		public PBEelRound NextRound()
		{
			PBEelLevel level;
			if (PBEelGameLogic.Instance.IsBossRound())
			{
				level = NextBossRound();
			} 
			else 
			{
				level = NextNormalRound();
			}
			return level.GetRound();
		}

		private PBEelLevel NextNormalRound()
		{
			// Empties the bag on the first epic level so the refill includes the epic-only levels.
			if (PBEelGameLogic.Instance.IsFirstEpicLevel())
			{
				Rounds.Clear();
			}
			if (Rounds.Count == 0)
			{
				Rounds.Add(new PBEel_AimForTheHead(Controller));
				Rounds.Add(new PBEel_SuperSoldiers(Controller));
				Rounds.Add(new PBEel_FeedingFrenzy(Controller));
				Rounds.Add(new PBEel_BangAUey(Controller));
				Rounds.Add(new PBEel_LockOnTarget(Controller));
				Rounds.Add(new PBEel_SynchronziedBiting(Controller));
				Rounds.Add(new PBEel_GreedIsGood(Controller));
				Rounds.Add(new PBEel_Surrounded(Controller));
				Rounds.Add(new PBEel_Invaders(Controller));
				Rounds.Add(new PBEel_Deserter(Controller));
				Rounds.Add(new PBEel_WarpDrive(Controller));
				Rounds.Add(new PBEel_ZombieHorde(Controller));
				Rounds.Add(new PBEel_Whirlpool(Controller));
				Rounds.Add(new PBEel_Lurkers(Controller));
				Rounds.Add(new PBEel_LilBiters(Controller));
				Rounds.Add(new PBEel_Bling(Controller));
				Rounds.Add(new PBEel_CrazySauce(Controller));
				Rounds.Add(new PBEel_Convoy(Controller));
				Rounds.Add(new PBEel_Love(Controller));
				Rounds.Add(new PBEel_Conga(Controller));
				Rounds.Add(new PBEel_Fire(Controller));
				if (PBEelGameLogic.Instance.IsEpicLevel())
				{
					Rounds.Add(new PBEel_MixTape01(Controller));
					Rounds.Add(new PBEel_MixTape02(Controller));
					Rounds.Add(new PBEel_MixTape03(Controller));
					if (++epicLevelRefillCount > 1)
					{
						PBEelGameLogic.Instance.MissedClicksPerEel = 1;
					}
				}
				Shuffle(Rounds);
			}
			return Pop(Rounds);
		}

		private PBEelLevel NextBossRound()
		{
			if (BossRounds.Count == 0)
			{
				BossRounds.Add(new PBEel_BossLevel1(Controller));
				BossRounds.Add(new PBEel_BossLevel2(Controller));
				BossRounds.Add(new PBEel_BossLevel3(Controller));
				BossRounds.Add(new PBEel_BossLevel4(Controller));
				BossRounds.Add(new PBEel_BossLevel5(Controller));
				Shuffle(BossRounds);
			}
			return Pop(BossRounds);
		}

		/// <summary>
		/// Reversal moves the first-added level to the end. It is taken off, the rest shuffled, and
		/// it is appended again, so the next draw returns it: AimForTheHead or BossLevel1.
		/// </summary>
		private void Shuffle(List<PBEelLevel> list)
		{
			list.Reverse();
			var level = list.PopLast();
			list.Shuffle();
			list.Add(level);
		}

		private PBEelLevel Pop(List<PBEelLevel> list)
		{
			var level = list.PopLast();
			// If the bag runs out, the last level popped is returned even when it needs a higher
			// boss round.
			while (list.Count > 0 && level.MinimumBossLevel() > PBEelGameLogic.Instance.GetBossRoundNumber())
			{
				skipped.Add(level);
				level = list.PopLast();
			}
			list.AddRange(skipped);
			// Reshuffles after the skipped levels are returned, so later draws are random.
			list.Shuffle();
			skipped.Clear();
			level.Difficult = PBEelGameLogic.Instance.IsEpicLevel();
			return level;
		}
	}
}
