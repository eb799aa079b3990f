/*
 * Tests the layer that sits above the single games. Awards move forward and unlock games. Stored
 * preferences that are out of range go back to their defaults. Store purchases grant goods and
 * come back on a new data folder. A signed-in score reaches the leaderboard. The debug wipe button
 * clears preferences only in a debug build. Each test drives the shared singletons PBAchievements,
 * PBSaveData, PBMetaGameLogic and GBGameServices through Host, Run, RunUntil and Tap, then checks
 * their state. Restart or Host.Reset comes between steps where a test checks that data lasts past
 * a relaunch.
 */
using System;
using System.IO;
using System.Linq;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>Awards, save data, store purchases and leaderboards under the menu and the games.</summary>
	public class MetaGameTests : SteelGameTest
	{
		[Fact]
		public void AnAwardAtItsGoalUnlocksOnceIsKeptAndOpensTheGameAtItsStarCount()
		{
			PBAchievements.PBAchievement bash = PBAchievements.Instance.Game1_Achievements.Achievement01;
			int earned = 0;
			bash.AchievementEarned += (s, e) => earned++;
			// Updates add up. 99 stays under the goal, the 5 crosses it, and the extra 1 after
			// unlocking must not raise AchievementEarned again, so earned ends at 1 and Progress
			// holds at 100.
			bash.Update(99);
			Assert.False(bash.IsUnlocked());
			Assert.False(PBSaveData.Instance.IsGameUnlocked(1));

			// Only the active award of a game moves; the next one waits its turn.
			PBAchievements.Instance.Game1_Achievements.Achievement03.Update(50);
			Assert.Equal(0, PBAchievements.Instance.Game1_Achievements.Achievement03.Progress());

			bash.Update(5);
			bash.Update(1);
			Assert.Equal(1, earned);
			Assert.Equal(100, bash.Progress());
			Assert.True(bash.IsNew());
			// Unlocking records one analytics event for this award in GA.Events.
			Assert.Contains("|Award:PB-Award-G1-1-|0", GA.Events);
			Assert.True(PBSaveData.Instance.IsGameUnlocked(1));
			Assert.False(PBSaveData.Instance.IsGameUnlocked(2));
			Assert.Equal(2, PBSaveData.Instance.NewGameCount());
			// Save comes before Restart, so the unlock and its new mark are stored for the
			// relaunched instances to read.
			PBAchievements.Instance.Save();

			// After the relaunch the unlock, its new mark and the earned total come back from
			// storage: one award new and one earned.
			Restart();
			Assert.True(PBAchievements.Instance.Game1_Achievements.Achievement01.IsUnlocked());
			Assert.Equal(1, PBAchievements.Instance.NewCount());
			Assert.Equal(1, PBAchievements.Instance.EarnedCount(true));
		}

		[Fact]
		public void ABadStoredValueIsResetToItsDefault()
		{
			// Values are written straight into PlayerPrefs: a negative pill count, a music flag of
			// 7 and a game index of 9, next to a valid high score of 120 that must survive the
			// checks.
			PlayerPrefs.SetInt("PB-Globals-PillCount", -5);
			PlayerPrefs.SetInt("PB-Globals-Music", 7);
			PlayerPrefs.SetInt("PB-Globals-CurGame", 9);
			PlayerPrefs.SetInt("PB-G1-HighScore", 120);
			// Saving and restarting makes fresh PBSaveData instances load these values. Each bad
			// one then reads as its default, and the high score stays at 120.
			PlayerPrefs.Save();
			Restart();

			PBSaveData save = PBSaveData.Instance;
			Assert.Equal(PBSaveData.FREE_PILL_COUNT, save.Globals.GetMiraclePillCount());
			Assert.True(save.Globals.PlayMusic.Value);
			Assert.Equal(0, save.Globals.ActiveGameIndex.Value);
			Assert.Equal(120, save.EelsGame.HighScore.Value);
			// The setter itself also refuses an index outside its range, here 5.
			Assert.Throws<System.ArgumentOutOfRangeException>(() => save.Globals.ActiveGameIndex.Value = 5);
		}

		[Fact]
		public void APaidPurchaseGrantsOnceRestoreCreditsItAndAnUnpaidOneGrantsNothing()
		{
			// The scene builder hands the menu back through this variable, so the test can reach
			// its buttons once the MainMenu scene has loaded.
			PBMainMenuController menu = null;
			Host.RegisterScene("MainMenu", () => menu = MenuScene.Build());
			Launch();
			RunUntil(() => menu != null && menu.Main.Root.activeSelf, 5f, "the main menu");
			// The first open alert is dismissed before the shop is tapped.
			AndroidMessage.Open[0].Press();
			Run(1f);

			Tap(menu.Main.ShopBtn.gameObject);
			RunUntil(() => menu.Store.Root.activeSelf, 5f, "the store");
			Run(1f);
			// With approval on, both taps complete. Games are unlocked, and the pill pack adds
			// MIRACLE_PILL_PURCHASE_QUANTITY to the free count. Only the unlock product stays in
			// Owned, because the pills are used up.
			AndroidInAppPurchaseManager.ApprovePurchases = true;
			Tap(menu.Store.UnlockGamesBtn.gameObject);
			Tap(menu.Store.MiraclePillBtn.gameObject);
			Run(2f);
			Assert.True(PBSaveData.Instance.Globals.DidPurchaseUnlockAllGames());
			Assert.Equal(PBSaveData.FREE_PILL_COUNT + PBSaveData.MIRACLE_PILL_PURCHASE_QUANTITY, PBSaveData.Instance.Globals.GetMiraclePillCount());
			Assert.Equal(new[] { PBInAppPurchases.UNLOCK_ALL_GAMES.ProductID }, AndroidInAppPurchaseManager.Owned);

			// A refused purchase raises a "Purchase Failed" alert and leaves the award unlock
			// unset.
			AndroidInAppPurchaseManager.ApprovePurchases = false;
			Tap(menu.Store.UnlockAwardsBtn.gameObject);
			RunUntil(() => AndroidMessage.Open.Count > 0, 3f, "the purchase alert");
			Assert.Equal("Purchase Failed", AndroidMessage.Open[0].title);
			AndroidMessage.Open[0].Press();
			Assert.False(PBSaveData.Instance.Globals.DidPurchaseUnlockAllAwards());

			// The app on a new device: the store account still owns what was bought, and the start-up
			// restore credits it without a word; the pills were used up and are not restored.
			Host.Reset(Path.Combine(DataFolder, "new device"));
			// Clearing menu makes the wait below see only the menu from the new launch.
			menu = null;
			Host.RegisterScene("MainMenu", () => menu = MenuScene.Build());
			Launch();
			// This waits on the restored flag rather than a fixed time, because the restore
			// finishes at its own pace after launch.
			RunUntil(() => menu != null && PBSaveData.Instance.Globals.DidPurchaseUnlockAllGames(), 5f, "the restore");
			Assert.Equal(PBSaveData.FREE_PILL_COUNT, PBSaveData.Instance.Globals.GetMiraclePillCount());
			NoErrors();
		}

		[Fact]
		public void SignedInTheScoreIsReportedAndComesBackOnTheBoard()
		{
			// The signed-in player must be set before Authenticate for IsAuthenticated to turn
			// true.
			GooglePlayConnection.SignedInPlayer = new GooglePlayerTemplate("player-1", "Ann");
			GBGameServices.Instance.Authenticate(true, false);
			Run(0.5f);
			Assert.True(GBGameServices.Instance.IsAuthenticated);
			bool awarded = false;
			// A null result from ReportAchievementFinished means the report succeeded.
			GBGameServices.Instance.ReportAchievementFinished += e => awarded = e == null;
			GBGameServices.Instance.ReportAchievement("award-1", 1, 100.0);
			Run(0.2f);
			Assert.True(awarded);

			StartPlaying();
			// 1500 points are added directly, and play continues until the game-over dialog shows
			// the board.
			PBMetaGameLogic.Instance.AddToBaseScore(1500);
			RunUntil(() => Gui.GameOver.root.activeInHierarchy, 30f, "the game-over dialog");
			RunUntil(() => Gui.GameOver.Leaderboard.Slots[1].Name.text == "Ann", 3f, "the board");

			// The board shows the player in the middle slot, between the entry ranked above and
			// the one ranked below, and the middle rank reads "2nd".
			Assert.Equal(new[] { "Computer 6", "Ann", "Computer 5" }, Gui.GameOver.Leaderboard.Slots.Select(s => s.Name.text));
			Assert.Equal("2nd", Gui.GameOver.Leaderboard.Slots[1].Rank.text);
			// The same 1500 must appear on the all-time global board and as the saved Steel high
			// score.
			GPScore mine = GooglePlayManager.instance.GetLeaderBoard(PBLeaderboards.GetLeaderboardID(PBLeaderboards.STEEL_INDEX)).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			Assert.Equal(1500, mine.score);
			Assert.Equal(1500, PBSaveData.Instance.SteelGame.HighScore.Value);
			NoErrors();
		}

		[Fact]
		public void TheDebugButtonClearsSavedDataOnlyInADebugBuild()
		{
			// Using a pill writes the pill count, so its key exists before any wipe.
			PBSaveData.Instance.Globals.UseMiraclePill();
			// pressWipe builds a scene with a camera and a PBDebugDeletePlayerPrefs whose trigger
			// is a button at the origin, then taps that button and gives it a second to act.
			Action pressWipe = () =>
			{
				PBDebugDeletePlayerPrefs wipe = null;
				Host.Build(() =>
				{
					Camera();
					wipe = Obj<PBDebugDeletePlayerPrefs>("Wipe");
					wipe.trigger = Button("WipeButton", wipe.gameObject, 0f, 0f);
				});
				Run(0.5f);
				Tap(wipe.trigger.gameObject);
				Run(1f);
			};
			// In a normal build the press leaves the key in place.
			pressWipe();
			Assert.True(PlayerPrefs.HasKey("PB-Globals-PillCount"));

			Restart();
			// After a restart with the debug flag set, the same press removes the key.
			Host.SetDebugBuild(true);
			pressWipe();
			Assert.False(PlayerPrefs.HasKey("PB-Globals-PillCount"));
		}
	}
}
