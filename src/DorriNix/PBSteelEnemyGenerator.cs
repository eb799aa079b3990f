using UnityEngine;
using Rentavel;

namespace DorriNix
{
	/// <summary>
	/// Makes the sword rounds, each harder than the one before, and the chest round that runs
	/// beside them for the whole game. Rounds take turns throwing from random points and sweeping
	/// left to right or right to left; each throws more swords with shorter gaps. Golden swords
	/// join from round 2, masks from round 3, a second wave from the sides or the centre from
	/// round 4, and bursts of swords from round 5.
	/// </summary>
	public class PBSteelEnemyGenerator
	{
		#region Constants
		/// <summary>
		/// Launch speeds that, against the enemies' gravity of 480, carry a sword from the bottom
		/// spawn line up past the middle of the screen before it falls back.
		/// </summary>
		private static readonly GBRange SWORD_SPEED = new GBRange(560f, 660f);
		private const float SWEEP_SPEED_LOW = 540f;
		private const float SWEEP_SPEED_HIGH = 680f;
		private static readonly GBRange CHEST_SPEED = new GBRange(600f, 640f);
		private static readonly GBRange START_ANGLE = new GBRange(-25f, 25f);
		private static readonly GBRange ROTATION_SPEED = new GBRange(45f, 180f);
		private static readonly GBRange CHEST_ROTATION_SPEED = new GBRange(0f, 20f);

		private const int FIRST_ROUND_SWORDS = 5;
		private const int SWORDS_ADDED_PER_ROUND = 2;
		private const float FIRST_ROUND_GAP = 1.5f;
		private const float GAP_SHRINK_PER_ROUND = 0.88f;
		private const float SHORTEST_GAP = 0.35f;
		#endregion

		private PBSteelGameController Controller;
		private int RoundCount;

		public PBSteelEnemyGenerator(PBSteelGameController controller)
		{
			Controller = controller;
		}

		public GBRound NextRound()
		{
			RoundCount++;
			int count = FIRST_ROUND_SWORDS + SWORDS_ADDED_PER_ROUND * (RoundCount - 1);
			float gap = Mathf.Max(SHORTEST_GAP, FIRST_ROUND_GAP * Mathf.Pow(GAP_SHRINK_PER_ROUND, RoundCount - 1));
			GBRange launchDelay = new GBRange(gap, gap * 1.5f);

			GBRound round = new GBRound(Controller, CreateMainWave(count, launchDelay));
			if (RoundCount >= 4)
			{
				round.AddWave(CreateSideWave(count / 2, new GBRange(gap * 2f, gap * 3f)));
			}
			return round.SetTitle("Round " + RoundCount);
		}

		/// <summary>
		/// One chest wave that launches a chest whenever the battle meter queues one.
		/// </summary>
		public GBRound CreateChestRound()
		{
			return new GBRound(Controller, new PBSteelChestWave(CHEST_SPEED, START_ANGLE, CHEST_ROTATION_SPEED, Controller.BottomSpawnPointsChests, Controller));
		}

		private PBSteelSwordWave CreateMainWave(int count, GBRange launchDelay)
		{
			PBSteelSwordWave wave;
			switch ((RoundCount - 1) % 3)
			{
			case 0:
				wave = new PBSteelSwordWave(SwordTypes(), GBTimedCountWave.UNLIMITED_TIME, count, launchDelay,
					SWORD_SPEED, START_ANGLE, ROTATION_SPEED, Controller.BottomSpawnPointsRandom, Controller);
				break;
			case 1:
				wave = CreateSweep(count, launchDelay, Controller.BottomSpawnPointsLeftRight);
				break;
			default:
				wave = CreateSweep(count, launchDelay, Controller.BottomSpawnPointsRightLeft);
				break;
			}
			if (RoundCount >= 5)
			{
				wave.Burst = new GBIntSet(1, 1, 2, 3);
			}
			return wave;
		}

		/// <summary>
		/// Launch speeds step up and back down along the sweep, so the swords fly in an arch.
		/// </summary>
		private PBSteelSwordWave CreateSweep(int count, GBRange launchDelay, GBSpawnPointPool points)
		{
			points.ResetPool();
			GBStepGenerator speed = new GBStepGenerator(SWEEP_SPEED_LOW, SWEEP_SPEED_HIGH, Mathf.Max(1, count / 2), GBStepType.PING_PONG);
			return new PBSteelSwordWave(SwordTypes(), GBTimedCountWave.UNLIMITED_TIME, count, launchDelay,
				speed, START_ANGLE, ROTATION_SPEED, points, Controller);
		}

		/// <summary>
		/// A slower wave beside the main one, from the left, the right or the centre in turn.
		/// </summary>
		private PBSteelSwordWave CreateSideWave(int count, GBRange launchDelay)
		{
			GBSpawnPointPool[] sides = { Controller.BottomSpawnPointsLeft, Controller.BottomSpawnPointsRight, Controller.BottomSpawnPointsCenter };
			return new PBSteelSwordWave(SwordTypes(), GBTimedCountWave.UNLIMITED_TIME, count, launchDelay,
				SWORD_SPEED, START_ANGLE, ROTATION_SPEED, sides[RoundCount % sides.Length], Controller);
		}

		/// <summary>
		/// The mix of enemies a wave draws from: plain swords only at first, then a golden sword in
		/// five, then masks as well, which grow more common from round 6.
		/// </summary>
		private GBIntSet SwordTypes()
		{
			const int N = PBSteelSwordWave.NORMAL_SWORD;
			const int I = PBSteelSwordWave.INIGO_SWORD;
			const int M = PBSteelSwordWave.MASK;
			if (RoundCount == 1) return new GBIntSet(N);
			if (RoundCount == 2) return new GBIntSet(N, N, N, N, I);
			if (RoundCount < 6) return new GBIntSet(N, N, N, N, I, M);
			return new GBIntSet(N, N, N, I, M, M);
		}
	}
}
