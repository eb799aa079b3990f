/*
 * Tests the Strength game. The class passes "Game4", the strength leaderboard index and
 * StrengthScene.Build to MiniGameTest. The play tests wait in StartPlaying for round 1 with
 * auto-pause on. They then choose swipes and taps from the current states of Fezzik and Westley.
 * The remaining tests call PBStrengthGameLogic and PBStrengthFezzikAIData directly. Sequences pops
 * AI actions up to each Give_Opening, so counts can be checked one sequence at a time.
 */
using System.Collections.Generic;
using System.Linq;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StrengthGameTests : MiniGameTest<PBStrengthGameController>
	{
		public StrengthGameTests() : base("Game4", PBLeaderboards.STRENGTH_INDEX, StrengthScene.Build) { }

		private void StartPlaying()
		{
			// Waiting for AutoPauseEnabled as well as round 1 means input is only sent once play
			// is live.
			SkipSlideshow();
			RunUntil(() => PBMetaGameLogic.Instance.AutoPauseEnabled && PBStrengthGameLogic.Instance.RoundNumber == 1, 10f, "the first round");
		}

		/// <summary>A swipe across the middle of the screen.</summary>
		private static void Swipe(float dx, float dy)
		{
			// Press at the middle, move by dx and dy, then release, with one frame each, so a
			// swipe takes three frames.
			Host.SetMouse(320f, 480f, true);
			Host.Frame(Step);
			Host.SetMouse(320f + dx, 480f + dy, true);
			Host.Frame(Step);
			Host.SetMouse(320f + dx, 480f + dy, false);
			Host.Frame(Step);
		}

		[Fact]
		public void DodgingRollingAndTappingWinTheRoundAndItsPrize()
		{
			StartPlaying();
			// Each frame the test taps while Fezzik struggles and swipes up into an opening. It
			// dodges right from a left-hand punch and left from a right-hand one, or it waits a
			// frame. The loop ends when round 2 begins, with a 60-second cap.
			for (float t = 0f; PBStrengthGameLogic.Instance.RoundNumber < 2; t += Step)
			{
				Assert.True(t < 60f, "Timed out fighting the first round, health " + PBStrengthGameLogic.Instance.FezzikHealth);
				Assert.False(PBMetaGameLogic.Instance.GameOver, "Fezzik's punch landed");
				if (Game.Fezzik.IsStruggling()) TapScreen();
				else if (Game.Westley.IsIdle() && Game.Fezzik.IsOpenForAttack()) Swipe(0f, 60f);
				else if (Game.Westley.IsIdle() && Game.Fezzik.IsStartingPunchWithLeft()) Swipe(60f, 0f);
				else if (Game.Westley.IsIdle() && Game.Fezzik.IsStartingPunchWithRight()) Swipe(-60f, 0f);
				else Host.Frame(Step);
			}
			// Round 2 starts with Fezzik's health back at full, and the score is at least his full
			// health.
			Assert.True(PBStrengthGameLogic.Instance.FezzikHealth == PBStrengthGameLogic.FEZZIK_MAX_HP);
			Assert.True(PBMetaGameLogic.Instance.Score >= PBStrengthGameLogic.FEZZIK_MAX_HP);
			Assert.True(PBAchievements.Instance.Game4_Achievements.Achievement01.Progress() > 0);
			Assert.StartsWith("Prize: ", Game.PrizeText.text);
			Assert.Equal("Round 2", Game.RoundTitleText.text);
			NoErrors();
		}

		[Fact]
		public void AHeldSwipeDodgesOnce()
		{
			StartPlaying();
			RunUntil(() => Game.Westley.IsIdle() && Game.Fezzik.IsStartingPunch(), 20f, "a punch");
			// The swipe goes away from the punching hand, the same mapping the fight loop uses.
			float away = Game.Fezzik.IsStartingPunchWithLeft() ? 60f : -60f;
			Host.SetMouse(320f, 480f, true);
			Host.Frame(Step);
			Host.SetMouse(320f + away, 480f, true);
			// The finger stays down for a second, past the dodge and Fezzik's missed punch.
			int actions = 0;
			bool idle = true;
			// Only idle-to-busy changes count as actions, so a held finger that fires again would
			// give more than one.
			for (float t = 0f; t < 1f; t += Step)
			{
				Host.Frame(Step);
				if (idle && !Game.Westley.IsIdle()) actions++;
				idle = Game.Westley.IsIdle();
			}
			Host.SetMouse(320f + away, 480f, false);
			Assert.Equal(1, actions);
			NoErrors();
		}

		[Fact]
		public void AnUndodgedPunchEndsTheGame()
		{
			// With no miracle pills, the first undodged punch ends the game and leaves 0 hearts.
			NoMiraclePills();
			StartPlaying();
			RunUntil(() => PBMetaGameLogic.Instance.GameOver, 20f, "a punch");
			Assert.Equal(0, PBMetaGameLogic.Instance.Hearts);
			RunUntil(() => Game.Machine.ActiveStateName() == PBGameState_GameOver.NAME, 10f, "game over");
			// Game over records the round reached, here 1, as an analytics event.
			Assert.Contains(GA.Events, e => e.EndsWith("Game4:RoundReached|1"));
			NoErrors();
		}
	
		[Fact]
		public void TheFirstGameTeachesEachSwipeInTurn()
		{
			// LoadGame is used instead of StartPlaying, so the instructions and tutorial run
			// rather than being skipped.
			LoadGame();
			RunUntilState(PBGameState_Instructions.NAME, 10f);
			Run(1.5f);
			TapScreen();
			RunUntil(() => Game.Tutorial.RightGlove.activeSelf, 10f, "the swipe-right lesson");

			// A left swipe during the swipe-right lesson is ignored: Westley stays idle and the
			// lesson stays.
			Swipe(-60f, 0f);
			Run(0.5f);
			Assert.True(Game.Westley.IsIdle());
			Swipe(60f, 0f);
			RunUntil(() => Game.Tutorial.LeftGlove.activeSelf, 5f, "the swipe-left lesson");
			Swipe(-60f, 0f);
			RunUntil(() => Game.Tutorial.UpGlove.activeSelf, 5f, "the swipe-up lesson");
			Swipe(0f, 60f);
			RunUntil(() => Game.Tutorial.TapGlove.activeSelf, 5f, "the tap lesson");
			Assert.False(PBMetaGameLogic.Instance.GameOver);
			NoErrors();
		}

		[Fact]
		public void PrizesComeInOrderPunchesEndInAnOpeningAndTapsHurtFezzik()
		{
			Host.Build(() => Game = StrengthScene.Build());
			PBStrengthGameLogic logic = PBStrengthGameLogic.Instance;
			logic.StartGame();

			// Seven prizes are drawn. The fifth is a Peanut, the first four hold 2 or 3 coin
			// prizes, the sixth is coins and the seventh a heart. Coin prizes rise by 5 from 10,
			// so three coin prizes before the Peanut give 10, 15, 20, 25.
			List<PBStrengthAwardData> prizes = Enumerable.Range(0, 7).Select(i => logic.GetAward()).ToList();
			Assert.Equal(PBStrengthAwardType.Peanut, prizes[4].Type);
			Assert.InRange(prizes.Take(4).Count(p => p.Type == PBStrengthAwardType.Coins), 2, 3);
			List<int> coins = prizes.Where(p => p.Type == PBStrengthAwardType.Coins).Select(p => p.CoinCount).ToList();
			Assert.Equal(Enumerable.Range(0, coins.Count).Select(i => 10 + 5 * i), coins);
			Assert.Equal(new[] { PBStrengthAwardType.Coins, PBStrengthAwardType.Heart }, prizes.Skip(5).Select(p => p.Type));

			PBStrengthFezzikAIData ai = logic.GetFezzikAIData();
			// The first sequence is 2 or 3 single punches and then the opening.
			List<PBStrengthFezzikAction> actions = Sequences(ai, 1)[0];
			Assert.InRange(actions.Count - 1, 2, 3);
			Assert.All(actions.Take(actions.Count - 1), a => Assert.Equal(PBStrengthFezzikAction.Single_Punch, a));

			// StartNextRound comes before HurtFezzik, and one hurt takes health from FEZZIK_MAX_HP
			// to one less.
			logic.StartNextRound(Game);
			logic.HurtFezzik();
			Assert.Equal(PBStrengthGameLogic.FEZZIK_MAX_HP - 1, logic.FezzikHealth);
		}

		/// <summary>The actions up to and including each opening, one list a sequence.</summary>
		private static List<List<PBStrengthFezzikAction>> Sequences(PBStrengthFezzikAIData ai, int count)
		{
			List<List<PBStrengthFezzikAction>> all = new List<List<PBStrengthFezzikAction>>();
			for (int i = 0; i < count; i++)
			{
				List<PBStrengthFezzikAction> one = new List<PBStrengthFezzikAction>();
				// The do-while pops at least one action, and each list ends with its Give_Opening.
				do one.Add(ai.PopNextAction()); while (one[one.Count - 1] != PBStrengthFezzikAction.Give_Opening);
				all.Add(one);
			}
			return all;
		}

		[Fact]
		public void EachSequenceDrawsItsAttackRageAndPunchCountsOnce()
		{
			// Attacks: 1 or 4 before each opening, never a number between.
			PBStrengthFezzikAIData attacks = new PBStrengthFezzikAIData { AttacksBeforeGivingOpening = new GBIntSet(1, 4), RagesBeforeGivingOpening = new GBIntSet(0) };
			// Six sequences give six independent draws of the attack count.
			Assert.All(Sequences(attacks, 6), s => Assert.Contains(s.Count - 1, new[] { 1, 4 }));

			// Rages: 1 or 3, each a punch and then one draw of 0 to 3 more punches, each as likely.
			PBStrengthFezzikAIData rages = new PBStrengthFezzikAIData { AttacksBeforeGivingOpening = new GBIntSet(0), RagesBeforeGivingOpening = new GBIntSet(1, 3), RagePunchCount = new GBRange(1f, 5f) };
			// 200 sequences give enough draws to test the spread of the extra punches.
			List<List<PBStrengthFezzikAction>> sequences = Sequences(rages, 200);
			Assert.All(sequences, s => Assert.Contains(s.Count(a => a == PBStrengthFezzikAction.Single_Punch), new[] { 1, 3 }));
			// In one-rage sequences, Count - 2 removes the opening and the single punch, leaving
			// the extra punches.
			List<int> single = sequences.Where(s => s.Count(a => a == PBStrengthFezzikAction.Single_Punch) == 1).Select(s => s.Count - 2).ToList();
			// Each of the 4 outcomes is as likely, so about a quarter should have 3 extras. With
			// about 100 such sequences that is 25, allowed between 10 and 40.
			Assert.InRange(single.Count(n => n == 3), single.Count / 4 - 15, single.Count / 4 + 15);
		}
	}
}
