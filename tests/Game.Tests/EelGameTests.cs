/*
 * Plays the eel mini game, built as scene "Game1" with the eels leaderboard, through its
 * controller. The playing tests tap biting eels, make missed taps, pick up coins, pause and
 * resume, and let an eel bite Buttercup. They then check the score, hearts, achievements, save
 * data and the GA.Events entries. The last two tests build the scene and call the wave, round and
 * miss logic directly, stepping time with Run.
 */
using System.Linq;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	public class EelGameTests : MiniGameTest<PBEelGameController>
	{
		public EelGameTests() : base("Game1", PBLeaderboards.EELS_INDEX, EelScene.Build) { }

		/// <summary>
		/// Skips the slideshow, then runs until the MissedClick object is active in the hierarchy,
		/// with 5 seconds as the limit.
		/// </summary>
		private void StartPlaying()
		{
			SkipSlideshow();
			RunUntil(() => Game.MissedClick.activeInHierarchy, 5f, "play");
		}

		/// <summary>An eel whose head is above water, biting.</summary>
		private static PBEelEnemy Surfaced()
		{
			// Gives null when no eel is attacking with its bite animation playing.
			return Object.FindObjectsOfType<PBEelEnemy>().FirstOrDefault(e => e.IsAttacking() && e.HeadAnimator.IsPlaying(EelScene.Bite));
		}

		[Fact]
		public void TappingSurfacedEelsScoresAndTheRoundsGoOn()
		{
			StartPlaying();
			Assert.Equal("Wave 1", Game.WaveTitleAnim.text);
			Assert.Equal("Missed Taps Summon Baby Eels", Game.WaveTipAnim.text);

			// Each pass taps the head of a biting eel if one exists, or else runs one frame. t
			// grows by Step on every pass either way, so the 60-second limit counts passes rather
			// than exact game time. Buttercup must survive until round 2.
			for (float t = 0f; PBEelGameLogic.Instance.GetRoundNumber() < 2; t += Step)
			{
				Assert.True(t < 60f, "Timed out playing the first wave");
				Assert.True(Game.Buttercup.Alive, "An eel bit Buttercup");
				PBEelEnemy eel = Surfaced();
				if (eel != null) Tap(eel.HeadAnimator.gameObject); else Host.Frame(Step);
			}

			// After the first wave the score must be above 3 and equal to the first achievement's
			// progress. The play count must be 1 and the title must read Wave 2.
			Assert.True(PBMetaGameLogic.Instance.Score > 3);
			Assert.Equal(PBMetaGameLogic.Instance.Score, PBAchievements.Instance.Game1_Achievements.Achievement01.Progress());
			Assert.Equal(1, PBSaveData.Instance.EelsGame.PlayCount.Value);
			Assert.Equal("Wave 2", Game.WaveTitleAnim.text);
			NoErrors();
		}

		[Fact]
		public void EelsBiteUntilTheGameIsOver()
		{
			NoMiraclePills();
			StartPlaying();

			// With no miracle pills the first bite must leave 0 hearts. Game over must follow and
			// record an event ending in Game1:RoundReached|1.
			RunUntil(() => !Game.Buttercup.Alive, 30f, "a bite");
			Assert.Equal(0, PBMetaGameLogic.Instance.Hearts);
			RunUntil(() => Game.Machine.ActiveStateName() == PBGameState_GameOver.NAME, 10f, "game over");
			Assert.Contains(GA.Events, e => e.EndsWith("Game1:RoundReached|1"));
			NoErrors();
		}
	
		[Fact]
		public void QuickMissedTapsSummonABabyEelCoinsScoreAndEvery200PointsGiveAHeart()
		{
			StartPlaying();
			// Three press-and-release taps at (40, 60), one frame down and one frame up, must
			// bring a baby eel (type Child) within 3 seconds.
			for (int i = 0; i < 3; i++)
			{
				Host.SetMouse(40f, 60f, true);
				Host.Frame(Step);
				Host.SetMouse(40f, 60f, false);
				Host.Frame(Step);
			}
			RunUntil(() => Object.FindObjectsOfType<PBEelEnemy>().Any(e => e.Type == PBEelType.Child), 3f, "a baby eel");

			RunUntil(() => Object.FindObjectsOfType<PBEelEnemy>().Any(e => e.Type == PBEelType.Grunt), 5f, "an eel");
			// Takes a coin from the first grunt, resets it and taps it twice. Only the first tap
			// may add a coin point.
			PBEelCoin coin = Object.FindObjectsOfType<PBEelEnemy>().First(e => e.Type == PBEelType.Grunt).Coins[0];
			coin.Reset(true, 10f);
			Tap(coin.gameObject);
			Assert.Equal(1, PBMetaGameLogic.Instance.CoinPoints);
			Tap(coin.gameObject);
			Assert.Equal(1, PBMetaGameLogic.Instance.CoinPoints);

			// Adding 199 to the base score must raise hearts to 2. Adding 100 more must leave them
			// at 2.
			PBMetaGameLogic.Instance.AddToBaseScore(199);
			Assert.Equal(2, PBMetaGameLogic.Instance.Hearts);
			PBMetaGameLogic.Instance.AddToBaseScore(100);
			Assert.Equal(2, PBMetaGameLogic.Instance.Hearts);
			NoErrors();
		}

		[Fact]
		public void EelsHoldStillWhilePausedAndSwimByGameTimeAtAnyFrameRate()
		{
			StartPlaying();
			RunUntil(() => Object.FindObjectsOfType<PBEelEnemy>().Any(), 5f, "an eel");
			PBEelEnemy eel = Object.FindObjectsOfType<PBEelEnemy>().First();
			Tap(Gui.Hud.pauseButton.gameObject);
			RunUntil(() => Game.Machine.Paused(), 2f, "the pause");
			// While paused, the eel must not move at all over half a second.
			Vector3 held = eel.transform.position;
			Run(0.5f);
			Assert.Equal(held, eel.transform.position);
			Tap(Gui.PauseDialog.resumeButton.gameObject);
			RunUntil(() => !Game.Machine.Paused(), 2f, "the game to resume");

			// Half a second at 30 frames per second and half a second at 60 must move the eel
			// similar distances. The 60 fps distance must fall between 0.8 and 1.25 times the 30
			// fps one.
			Vector3 start = eel.transform.position;
			Run(0.5f, 1f / 30f);
			float at30 = Vector3.Distance(start, eel.transform.position);
			start = eel.transform.position;
			Run(0.5f, 1f / 60f);
			float at60 = Vector3.Distance(start, eel.transform.position);
			Assert.InRange(at60, at30 * 0.8f, at30 * 1.25f);
			NoErrors();
		}

		[Fact]
		public void AHomingEelTurnsToFaceButtercupOnceItsDelayIsOver()
		{
			Host.Build(() => Game = EelScene.Build());
			Host.Frame(Step);
			PBEelGameLogic.Instance.InitializeEelLogic();
			PBMetaGameLogic.Instance.ResetMetaLogic(1);
			Game.Buttercup.ResetLogic();
			// Set off 60 degrees wide of her, to turn in over one second after a delay of a second and a half.
			PBEelAttackSettings settings = new PBEelAttackSettings { Enemies = Game.Grunts, PreAttackSwimSpeed = new GBRange(20f, 20f), AttackSwimSpeed = new GBRange(20f, 20f), LaunchDelay = new GBRange(9f, 9f) }
				.CountAttack(1).Timed(9f).Rotation(new GBRange(60f, 60f), new GBRange(1f, 1f), new GBRange(1.5f, 1.5f));
			settings.SpawnPoints.Add(Game.SpawnPointsCircle15);
			new PBEelWave(settings, Game).Start();
			// At 1.4 seconds the 1.5-second delay is not over, so the heading must be below 0.9;
			// starting 60 degrees wide would give about 0.5. At 2.7 seconds, past the delay plus
			// the one-second turn, it must exceed 0.99.
			Run(1.4f);
			// Single also checks that exactly one eel was launched, as CountAttack(1) asks.
			PBEelEnemy eel = Object.FindObjectsOfType<PBEelEnemy>().Single();
			Assert.True(Heading(eel) < 0.9f, "facing " + Heading(eel));
			Run(1.3f);
			Assert.True(Heading(eel) > 0.99f, "facing " + Heading(eel));
		}

		/// <summary>How squarely the eel swims (along its local down) at Buttercup: 1 is straight at her.</summary>
		private float Heading(PBEelEnemy eel)
		{
			Vector3 toButtercup = (Game.Buttercup.transform.position - eel.transform.position).normalized;
			return Vector3.Dot(eel.transform.rotation * Vector3.down, toButtercup);
		}

		[Fact]
		public void EveryFifthRoundIsABossRoundAndOnlyQuickMissesCount()
		{
			Host.Build(() => Game = EelScene.Build());
			PBEelGameLogic logic = PBEelGameLogic.Instance;
			logic.InitializeEelLogic();
			PBMetaGameLogic.Instance.ResetMetaLogic(1);
			// Over ten rounds only rounds 5 and 10 may be boss rounds, which leaves the boss round
			// number at 2.
			for (int round = 1; round <= 10; round++)
			{
				logic.StartNextRound(Game);
				Assert.Equal(round % 5 == 0, logic.IsBossRound());
			}
			Assert.Equal(2, logic.GetBossRoundNumber());
			Assert.Equal(10, logic.GetRoundNumber());

			// Misses far apart start the count again; three close together launch a baby eel.
			for (int i = 0; i < 3; i++)
			{
				logic.MissedEel();
				Run(3.5f);
			}
			// Three back-to-back misses make a baby eel due once. A second call right after must
			// return false.
			Assert.False(logic.LaunchBabyEel());
			for (int i = 0; i < 3; i++) logic.MissedEel();
			Assert.True(logic.LaunchBabyEel());
			Assert.False(logic.LaunchBabyEel());
		}
	}
}
