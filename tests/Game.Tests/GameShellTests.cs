/*
 * Plays the Steel mini-game end to end through the shared shell, driving it only with taps, keys
 * and application-pause events and then checking dialogs, save data and the time scale. Each test
 * reaches play, either by walking the slideshow and instructions or through StartPlaying, and ends
 * with NoErrors so that any error raised along the way fails it. No one swipes in these tests, so
 * losing the single heart is what brings up the miracle pill offer and, after it, game over.
 */
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>The shell every mini-game runs in, played here through the Steel game.</summary>
	public class GameShellTests : SteelGameTest
	{
		[Fact]
		public void SlideshowInstructionsHudPlayGameOverAndReplay()
		{
			// The high score is set before the game loads so the signed-out leaderboard at game
			// over has a saved local score to show.
			PBSaveData.Instance.SteelGame.HighScore.Value = 2345;
			LoadGame();
			RunUntilState(PBGameState_Slideshow.NAME, 2f);
			Assert.True(Gui.Slideshow.root.activeInHierarchy);
			RunUntilState(PBGameState_Instructions.NAME, 8f);
			Run(1.5f);
			TapScreen();
			// Play counts as begun once the HUD is up and auto-pause is enabled; the play count is
			// read only after that, and it is 1 on the first game.
			RunUntil(() => Gui.Hud.root.activeInHierarchy && PBMetaGameLogic.Instance.AutoPauseEnabled, 5f, "play");
			Assert.Equal(1, PBSaveData.Instance.SteelGame.PlayCount.Value);
			// The one heart shows in the first slot.
			Assert.Equal(new[] { true, false }, new[] { Gui.Hud.hearts[0].activeSelf, Gui.Hud.hearts[1].activeSelf });

			// Nobody swipes: the first sword falls back down and takes the only heart.
			RunUntil(() => Gui.MiracleDialog.gameObject.activeInHierarchy, 15f, "the miracle pill offer");
			// Half a second passes before the tap on the dialog's dark backdrop, which declines
			// the pill and leads on to the game-over dialog.
			Run(0.5f);
			Tap(Gui.MiracleDialog.black);
			RunUntil(() => Gui.GameOver.root.activeInHierarchy, 5f, "the game-over dialog");
			Run(2f);
			// Declining the offer spends nothing: the count is still the free allowance.
			Assert.Equal(PBSaveData.FREE_PILL_COUNT, PBSaveData.Instance.Globals.GetMiraclePillCount());
			// Signed out: the local board of "Me" with the high score, once, and the two computer players of this game.
			Assert.Equal(new[] { "Me", "Computer 6", "Computer 5" }, System.Array.ConvertAll(Gui.GameOver.Leaderboard.Slots, s => s.Name.text));
			// A game in which nothing was scored shows a score of 0, and one of the recorded
			// events ends with this game's score of 0.
			Assert.Equal("Score: 0", Gui.GameOver.score.text);
			Assert.Contains(GA.Events, e => e.EndsWith("Game3:Score|0"));

			// Replay has to hide the game-over dialog and reach play again within 8 seconds, and
			// the play count then reads 2.
			Tap(Gui.GameOver.replayButton.gameObject);
			RunUntil(() => !Gui.GameOver.root.activeInHierarchy && PBMetaGameLogic.Instance.AutoPauseEnabled, 8f, "the next game");
			Assert.Equal(2, PBSaveData.Instance.SteelGame.PlayCount.Value);
			NoErrors();
		}
	
		[Fact]
		public void PauseByButtonEscapeOrBackgroundStopsTimeAndMenuLeavesForTheMainMenu()
		{
			// The pause is tried three ways in turn: the HUD button, the Escape key and the
			// application going to the background.
			StartPlaying();
			Tap(Gui.Hud.pauseButton.gameObject);
			RunUntil(() => Game.Machine.Paused(), 2f, "the pause");
			// Pausing stops game time, so the time scale must be exactly 0 while the pause dialog
			// shows.
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Gui.PauseDialog.gameObject.activeInHierarchy);
			Resume();

			// Escape is held for one frame and released, and the pause must already hold before
			// any further time passes.
			Host.SetKey(KeyCode.Escape, true);
			Host.Frame(Step);
			Host.SetKey(KeyCode.Escape, false);
			Assert.True(Game.Machine.Paused());
			Run(0.5f);

			// Resumed, and sent to the background while the dialog is still leaving: it comes back.
			Tap(Gui.PauseDialog.resumeButton.gameObject);
			RunUntil(() => !Game.Machine.Paused(), 2f, "the game to resume");
			// At this point play has resumed but the dialog is still animating off; the background
			// event is sent inside that window.
			Assert.True(Gui.PauseDialog.AnimatingOff);
			// Backgrounding must pause at once, and the half-gone dialog must be showing again
			// half a second later.
			Host.ApplicationPause(true);
			Assert.True(Game.Machine.Paused());
			Run(0.5f);
			Assert.True(Gui.PauseDialog.gameObject.activeInHierarchy);

			// The menu button leaves for the main menu with the activity indicator showing, and
			// the interrupted game still counts as one play.
			Tap(Gui.PauseDialog.menuButton.gameObject);
			RunUntil(() => Application.loadedLevelName == "MainMenu", 3f, "the main menu");
			Assert.True(Host.ActivityIndicatorShowing);
			Assert.Equal(1, PBSaveData.Instance.SteelGame.PlayCount.Value);
			NoErrors();
		}

		[Fact]
		public void AMiraclePillRevivesAndWithNoPillsTheOfferGoesToTheStore()
		{
			StartPlaying();
			RunUntil(() => Gui.MiracleDialog.gameObject.activeInHierarchy, 15f, "the miracle pill offer");
			Run(0.5f);
			// Using a pill revives play with one heart, takes one pill from the free allowance and
			// unlocks the third meta achievement.
			Tap(Gui.MiracleDialog.usePillButton.gameObject);
			RunUntil(() => PBMetaGameLogic.Instance.AutoPauseEnabled, 3f, "play to go on");
			Assert.Equal(1, PBMetaGameLogic.Instance.Hearts);
			Assert.False(PBMetaGameLogic.Instance.GameOver);
			Assert.Equal(PBSaveData.FREE_PILL_COUNT - 1, PBSaveData.Instance.Globals.GetMiraclePillCount());
			Assert.True(PBAchievements.Instance.Meta_Achievements.Achievement03.IsUnlocked());

			// Out of pills: the offer buys more, and the unpaid store refuses.
			for (int i = 1; i < PBSaveData.FREE_PILL_COUNT; i++) PBSaveData.Instance.Globals.UseMiraclePill();
			RunUntil(() => Gui.MiracleDialog.gameObject.activeInHierarchy, 15f, "the second offer");
			Run(0.5f);
			Tap(Gui.MiracleDialog.usePillButton.gameObject);
			// With no pills left the same button starts a purchase; the store is unpaid here, so
			// the alert reports failure, and pressing it lets the game go on to game over with 0
			// pills.
			RunUntil(() => AndroidMessage.Open.Count > 0, 3f, "the purchase alert");
			Assert.Equal("Purchase Failed", AndroidMessage.Open[0].title);
			AndroidMessage.Open[0].Press();
			RunUntil(() => Game.Machine.ActiveStateName() == PBGameState_GameOver.NAME, 10f, "game over");
			Assert.Equal(0, PBSaveData.Instance.Globals.GetMiraclePillCount());
			NoErrors();
		}

		[Fact]
		public void WithNoPillsAndTheOfferTurnedOffTheGameEndsAtOnce()
		{
			// As the test name says, there are no pills and the offer is off, so losing the heart
			// goes straight to the game-over state without the dialog ever showing.
			NoMiraclePills();
			StartPlaying();
			RunUntil(() => Game.Machine.ActiveStateName() == PBGameState_GameOver.NAME, 15f, "game over");
			Assert.False(Gui.MiracleDialog.gameObject.activeInHierarchy);
			NoErrors();
		}
	}
}
