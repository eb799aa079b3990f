/*
 * Plays the cliff-climbing mini game, built as scene "Game2" with the cliffs leaderboard, through
 * its controller. The first two tests start from the slideshow and feed simulated mouse and tilt
 * input frame by frame, then check Westly's position, the score, the waves, a fatal hit and the
 * high score it saves. The other three build the scene directly, start the logic by hand and call
 * the rock, ledge and seagull generators and the logic methods on their own. Most tests end by
 * checking that no errors were reported.
 */
using System.Linq;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	public class CliffGameTests : MiniGameTest<PBCliffGameController>
	{
		public CliffGameTests() : base("Game2", PBLeaderboards.CLIFFS_INDEX, CliffScene.Build) { }

		/// <summary>
		/// Skips the intro slideshow, then runs until the game's input is engaged, with 8 seconds
		/// as the limit.
		/// </summary>
		private void StartPlaying()
		{
			SkipSlideshow();
			RunUntil(() => Game.Input.Engaged, 8f, "play");
		}

		[Fact]
		public void HoldingClimbsTiltingStrafesTheScoreCountsSecondsAndWavesAdvance()
		{
			StartPlaying();
			float startY = Game.Westly.transform.position.y;
			// Holding the mouse for a second must lift Westly more than 50 units. Letting go for a
			// second must drop him back below 10 units above where he started.
			Host.SetMouse(320f, 300f, true);
			Run(1f);
			Assert.True(Game.Westly.transform.position.y > startY + 50f);
			Host.SetMouse(320f, 300f, false);
			Run(1f);
			Assert.True(Game.Westly.transform.position.y < startY + 10f);

			// A tilt of 0.25 on x for a second must carry Westly all the way to the right limit,
			// equal to two decimal places.
			Host.SetAcceleration(new Vector3(0.25f, 0f, 0f));
			Run(1f);
			Assert.Equal(Game.Input.RightLimit.transform.position.x, Game.Westly.transform.position.x, 2);
			Host.SetAcceleration(Vector3.zero);
			// After three seconds of play the score must be at least 2.
			Assert.True(PBMetaGameLogic.Instance.Score >= 2);

			// The second wave has to begin within 12 more seconds. It must be the seagull wave,
			// with the score at 9 or more by then.
			RunUntil(() => PBCliffGameLogic.Instance.WaveCount == 2, 12f, "the second wave");
			Assert.Equal("Seagulls", Game.WaveText.text);
			Assert.True(PBMetaGameLogic.Instance.Score >= 9);
			NoErrors();
		}

		[Fact]
		public void AHitTakesTheHeartAndEndsTheGame()
		{
			NoMiraclePills();
			StartPlaying();
			RunUntil(() => PBMetaGameLogic.Instance.Hearts == 0, 60f, "a hit");
			Assert.True(Game.Westly.AnimatingHit);
			RunUntil(() => Game.Machine.ActiveStateName() == PBGameState_GameOver.NAME, 10f, "game over");
			// The final score must be stored as the cliffs high score, and GA.Events must hold an
			// entry containing Game2:RoundReached.
			Assert.Equal(PBMetaGameLogic.Instance.Score, PBSaveData.Instance.CliffsGame.HighScore.Value);
			Assert.Contains(GA.Events, e => e.Contains("Game2:RoundReached"));
			NoErrors();
		}

		[Fact]
		public void RockFillsGrowHeartsComeAtRisingScoresAndChasesEverySevenToTenWaves()
		{
			// Builds the scene without running any frames, so the logic and generators are driven
			// only by these calls.
			Host.Build(() => Game = CliffScene.Build());
			PBCliffGameLogic logic = PBCliffGameLogic.Instance;
			logic.StartGame();
			PBMetaGameLogic.Instance.ResetMetaLogic(1);

			PBCliffRockGenerator rocks = new PBCliffRockGenerator(Game);
			// The first wave must be one of the two easy kinds. The next two may also be Bouncers,
			// and among the twelve after them there must be exactly three Avalanche and three
			// Landslide.
			Assert.Contains(rocks.NextWave().DisplayName, new[] { "Falling Rocks", "Comets" });
			string[] second = { rocks.NextWave().DisplayName, rocks.NextWave().DisplayName };
			Assert.All(second, n => Assert.Contains(n, new[] { "Falling Rocks", "Comets", "Bouncers" }));
			string[] hard = Enumerable.Range(0, 12).Select(i => rocks.NextWave().DisplayName).ToArray();
			Assert.Equal(3, hard.Count(n => n == "Avalanche"));
			Assert.Equal(3, hard.Count(n => n == "Landslide"));

			// The first free heart comes at a score from 25 to 49. One point below it spawns
			// nothing, reaching it spawns a heart, and the next threshold then sits 125 points
			// higher.
			int first = logic.NextFreeHeartScore();
			Assert.InRange(first, 25, 49);
			PBMetaGameLogic.Instance.SetBaseScore(first - 1);
			Assert.False(logic.CheckSpawnHeart());
			PBMetaGameLogic.Instance.SetBaseScore(first);
			Assert.True(logic.CheckSpawnHeart());
			Assert.Equal(first + 125, logic.NextFreeHeartScore());

			// Calls SpawningWave once per wave until IsTimeForChase is true. The first chase must
			// fall on wave 7, 8 or 9.
			int chaseAt = 0;
			for (int wave = 1; chaseAt == 0; wave++)
			{
				logic.SpawningWave();
				if (logic.IsTimeForChase()) chaseAt = wave;
			}
			Assert.InRange(chaseAt, 7, 9);
		}

		[Fact]
		public void WavesWhosePoolsAreSpentSpawnWhatTheyCanAndGoOn()
		{
			Host.Build(() => { Game = CliffScene.Build(); MetaScene.Build(); });
			Host.Frame(Step);
			PBCliffGameLogic.Instance.StartGame();
			PBMetaGameLogic.Instance.ResetMetaLogic(1);
			// The one rock and the one single coin are out, and neither pool may grow.
			Game.Enemies.Boulders.MaxCapacity = 1;
			Game.Enemies.Boulders.CheckoutPooledItem();
			Game.Enemies.CoinSingles.MaxCapacity = 1;
			Game.Enemies.CoinSingles.CheckoutPooledItem();

			// Both generators, started against the spent pools, must still be running after five
			// seconds instead of stopping early.
			GBCoroutine comets = new PBCliffRockGenerator(Game).CreateComets(true).Start();
			GBCoroutine slalom = new PBCliffLedgeGenerator(Game).CreateSlalom().Start();
			Run(5f);
			Assert.False(comets.Finished());
			Assert.False(slalom.Finished());
			NoErrors();
		}

		[Fact]
		public void ASeekingGullTurnsTowardWestlyOnceItsDelayIsOver()
		{
			Host.Build(() => { Game = CliffScene.Build(); MetaScene.Build(); });
			Host.Frame(Step);
			PBCliffGameLogic.Instance.StartGame();
			PBCliffSeagull gull = Game.Enemies.Seagulls.CheckoutPooledItem();
			GBSpawnPoint point = Obj<GBSpawnPoint>("Right", null, 200f, 100f);
			gull.ActivateSpawn(point, 100f, false, 0f, new PBCliffSeagullGenerator(Game).NextWave());
			// A turn of half a second that starts after one second.
			gull.SetSeeking(new GBRange(0.5f, 0.5f), new GBRange(0f), new GBRange(1f, 1f), new GBRange(5f, 5f), new GBRange(0f), new GBRange(10f, 10f));
			// At 0.9 seconds the one-second delay is not over, so the z rotation must still be 0
			// to one decimal place. The extra 0.7 seconds reaches 1.6, past the half-second turn.
			Run(0.9f);
			Assert.Equal(0f, gull.transform.rotation.eulerAngles.z, 1);
			Run(0.7f);
			// Flying left, its nose (local -x) now points at Westly below and to the left.
			Vector3 nose = gull.transform.rotation * Vector3.left;
			Vector3 toWestly = (Game.Westly.transform.position - gull.transform.position).normalized;
			Assert.True(Vector3.Dot(nose, toWestly) > 0.95f, "nose " + nose + ", Westly " + toWestly);
			NoErrors();
		}
	}
}
