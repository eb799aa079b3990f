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
			SkipSlideshow();
			RunUntil(() => PBMetaGameLogic.Instance.AutoPauseEnabled && PBStrengthGameLogic.Instance.RoundNumber == 1, 10f, "the first round");
		}

		/// <summary>A swipe across the middle of the screen.</summary>
		private static void Swipe(float dx, float dy)
		{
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
			Assert.True(PBStrengthGameLogic.Instance.FezzikHealth == PBStrengthGameLogic.FEZZIK_MAX_HP);
			Assert.True(PBMetaGameLogic.Instance.Score >= PBStrengthGameLogic.FEZZIK_MAX_HP);
			Assert.True(PBAchievements.Instance.Game4_Achievements.Achievement01.Progress() > 0);
			Assert.StartsWith("Prize: ", Game.PrizeText.text);
			Assert.Equal("Round 2", Game.RoundTitleText.text);
			NoErrors();
		}

		[Fact]
		public void AnUndodgedPunchEndsTheGame()
		{
			PBSaveData.Instance.Globals.ShowMiraclePill.Value = false;
			for (int i = 0; i < PBSaveData.FREE_PILL_COUNT; i++) PBSaveData.Instance.Globals.UseMiraclePill();
			StartPlaying();
			RunUntil(() => PBMetaGameLogic.Instance.GameOver, 20f, "a punch");
			Assert.Equal(0, PBMetaGameLogic.Instance.Hearts);
			RunUntil(() => Game.Machine.ActiveStateName() == PBGameState_GameOver.NAME, 10f, "game over");
			Assert.Contains(GA.Events, e => e.EndsWith("Game4:RoundReached|1"));
			NoErrors();
		}
	
		[Fact]
		public void TheFirstGameTeachesEachSwipeInTurn()
		{
			LoadGame();
			RunUntilState(PBGameState_Instructions.NAME, 10f);
			Run(1.5f);
			TapScreen();
			RunUntil(() => Game.Tutorial.RightGlove.activeSelf, 10f, "the swipe-right lesson");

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

			List<PBStrengthAwardData> prizes = Enumerable.Range(0, 7).Select(i => logic.GetAward()).ToList();
			Assert.Equal(PBStrengthAwardType.Peanut, prizes[4].Type);
			Assert.InRange(prizes.Take(4).Count(p => p.Type == PBStrengthAwardType.Coins), 2, 3);
			List<int> coins = prizes.Where(p => p.Type == PBStrengthAwardType.Coins).Select(p => p.CoinCount).ToList();
			Assert.Equal(Enumerable.Range(0, coins.Count).Select(i => 10 + 5 * i), coins);
			Assert.Equal(new[] { PBStrengthAwardType.Coins, PBStrengthAwardType.Heart }, prizes.Skip(5).Select(p => p.Type));

			PBStrengthFezzikAIData ai = logic.GetFezzikAIData();
			List<PBStrengthFezzikAction> actions = new List<PBStrengthFezzikAction>();
			do actions.Add(ai.PopNextAction()); while (actions[actions.Count - 1] != PBStrengthFezzikAction.Give_Opening);
			Assert.InRange(actions.Count - 1, 2, 3);
			Assert.All(actions.Take(actions.Count - 1), a => Assert.Equal(PBStrengthFezzikAction.Single_Punch, a));

			logic.StartNextRound(Game);
			logic.HurtFezzik();
			Assert.Equal(PBStrengthGameLogic.FEZZIK_MAX_HP - 1, logic.FezzikHealth);
		}
	}
}
