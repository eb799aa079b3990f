using System;
using DorriNix;
using Rentavel;
using UnityEngine;

namespace Game.Tests
{
	/// <summary>Loads a mini-game as the menu's Begin would, with the GameMeta scene beside it.</summary>
	public abstract class MiniGameTest<TGame> : GameTest where TGame : PBGameController
	{
		protected TGame Game;
		protected PBGameGUIController Gui;
		private readonly string scene;
		private readonly int gameIndex;
		private readonly Func<TGame> build;

		protected MiniGameTest(string scene, int gameIndex, Func<TGame> build)
		{
			this.scene = scene;
			this.gameIndex = gameIndex;
			this.build = build;
		}

		protected void LoadGame()
		{
			PBSaveData.Instance.Globals.ActiveGameIndex.Value = gameIndex;
			Host.RegisterScene(scene, () => Game = build());
			Host.RegisterScene("GameMeta", () => Gui = MetaScene.Build());
			Application.LoadLevel(scene);
			Host.Frame(Step);
		}

		protected void RunUntilState(string state, float seconds)
		{
			RunUntil(() => Game.Machine != null && Game.Machine.ActiveStateName() == state, seconds, state);
		}

		protected static void TapScreen()
		{
			Host.SetMouse(320f, 480f, true);
			Host.Frame(Step);
			Host.SetMouse(320f, 480f, false);
			Host.Frame(Step);
		}

		/// <summary>Spends the free pills and turns the pill offer off, so losing the last heart ends the game.</summary>
		protected static void NoMiraclePills()
		{
			PBSaveData.Instance.Globals.ShowMiraclePill.Value = false;
			for (int i = 0; i < PBSaveData.FREE_PILL_COUNT; i++) PBSaveData.Instance.Globals.UseMiraclePill();
		}

		/// <summary>Loads the game with help off and skips the slideshow with a tap; the game then starts.</summary>
		protected void SkipSlideshow()
		{
			PBSaveData.Instance.Globals.ShowInstructions.Value = false;
			LoadGame();
			RunUntilState(PBGameState_Slideshow.NAME, 2f);
			Run(0.5f);
			TapScreen();
		}
	}
}
