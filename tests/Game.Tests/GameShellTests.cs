using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>The shell every mini-game runs in, played here through the Steel game.</summary>
	public class GameShellTests : GameTest
	{
		private PBSteelGameController Game;
		private PBGameGUIController Gui;

		private void LoadSteel()
		{
			PBSaveData.Instance.Globals.ActiveGameIndex.Value = PBLeaderboards.STEEL_INDEX;
			Host.RegisterScene("Game3", () => Game = SteelScene.Build());
			Host.RegisterScene("GameMeta", () => Gui = MetaScene.Build());
			Application.LoadLevel("Game3");
			Host.Frame(Step);
		}

		private void RunUntilState(string state, float seconds)
		{
			RunUntil(() => Game.Machine != null && Game.Machine.ActiveStateName() == state, seconds, state);
		}

		private static void TapScreen()
		{
			Host.SetMouse(320f, 480f, true);
			Host.Frame(Step);
			Host.SetMouse(320f, 480f, false);
			Host.Frame(Step);
		}

		[Fact]
		public void SlideshowInstructionsHudPlayGameOverAndReplay()
		{
			LoadSteel();
			RunUntilState(PBGameState_Slideshow.NAME, 2f);
			Assert.True(Gui.Slideshow.root.activeInHierarchy);
			RunUntilState(PBGameState_Instructions.NAME, 8f);
			Run(1.5f);
			TapScreen();
			RunUntil(() => Gui.Hud.root.activeInHierarchy && PBMetaGameLogic.Instance.AutoPauseEnabled, 5f, "play");
			Assert.Equal(1, PBSaveData.Instance.SteelGame.PlayCount.Value);

			// Nobody swipes: the first sword falls back down and takes the only heart.
			RunUntil(() => Gui.MiracleDialog.gameObject.activeInHierarchy, 15f, "the miracle pill offer");
			Run(0.5f);
			Tap(Gui.MiracleDialog.black);
			RunUntil(() => Gui.GameOver.root.activeInHierarchy, 5f, "the game-over dialog");
			Run(2f);
			Assert.Equal(PBSaveData.FREE_PILL_COUNT, PBSaveData.Instance.Globals.GetMiraclePillCount());
			// Signed out: the local board of "Me" and the two computer players of this game.
			Assert.Equal(new[] { "Computer 6", "Computer 5", "Me" }, System.Array.ConvertAll(Gui.GameOver.Leaderboard.Slots, s => s.Name.text));
			Assert.Equal("Score: 0", Gui.GameOver.score.text);
			Assert.Contains(GA.Events, e => e.EndsWith("Game3:Score|0"));

			Tap(Gui.GameOver.replayButton.gameObject);
			RunUntil(() => !Gui.GameOver.root.activeInHierarchy && PBMetaGameLogic.Instance.AutoPauseEnabled, 8f, "the next game");
			Assert.Equal(2, PBSaveData.Instance.SteelGame.PlayCount.Value);
			NoErrors();
		}
	}
}
