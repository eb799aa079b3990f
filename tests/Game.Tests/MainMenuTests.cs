/*
 * Drives the main menu scene through its pages by tapping buttons and dragging the game list, then
 * checks page visibility, label texts, saved settings, achievements, opened addresses and scene
 * loads. OpenMenu registers the scene's builder, loads it and waits for the main page, and Press
 * taps a button and waits for the page it should open, so each test moves from page to page as a
 * player would. Achievements set before OpenMenu shape what the menu shows on arrival, such as
 * which games are open, the new-award badge and the rate dialog.
 */
using System.Linq;
using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	public class MainMenuTests : GameTest
	{
		/// <summary>
		/// Assigned by the scene builder when the scene loads, so it stays null until OpenMenu has
		/// run.
		/// </summary>
		private PBMainMenuController Menu;

		private void OpenMenu()
		{
			// The builder is registered before the load so the load can build the scene; one more
			// second passes after the main page shows.
			Host.RegisterScene("MainMenu", () => Menu = MenuScene.Build());
			Application.LoadLevel("MainMenu");
			Host.Frame(Step);
			RunUntil(() => Menu.Main.Root.activeSelf, 2f, "the main page");
			Run(1f);
		}

		private void Press(GBButton button, GameObject page)
		{
			// Waits up to 5 s for the target page, whose name labels a failure, and then one
			// second more.
			Tap(button.gameObject);
			RunUntil(() => page.activeSelf, 5f, page.name);
			Run(1f);
		}

		[Fact]
		public void PlayPicksTheGameByScrollingAndBeginLoadsIt()
		{
			// One star earned, so the second game is open.
			PBAchievements.Instance.Game1_Achievements.Achievement01.Unlock(false);
			OpenMenu();

			Press(Menu.Main.PlayBtn, Menu.Games.Root);
			// One of 20 stars earned.
			Assert.Equal("1/20", Menu.Games.StarCount.text);

			// A 200-unit drag to the left, starting 60 units right of the panel, scrolls to the
			// next game, which becomes the active game index and shows Begin because one star
			// opens it.
			Vector2 start = Screen(Menu.Games.GamesPanel.transform.position + new Vector3(60f, 0f));
			Drag(start, start - new Vector2(200f, 0f));
			Run(0.5f);
			Assert.Equal(PBLeaderboards.CLIFFS_INDEX, PBSaveData.Instance.Globals.ActiveGameIndex.Value);
			Assert.True(Menu.Games.BeginBtn.gameObject.activeSelf);

			Tap(Menu.Games.BeginBtn.gameObject);
			// Begin loads Game2 with the activity indicator showing.
			RunUntil(() => Application.loadedLevelName == "Game2", 5f, "Game2 to load");
			Assert.True(Host.ActivityIndicatorShowing);
			NoErrors();
		}

		[Fact]
		public void ALockedGameOffersTheStoreInsteadOfBegin()
		{
			OpenMenu();
			Press(Menu.Main.PlayBtn, Menu.Games.Root);
			Vector2 start = Screen(Menu.Games.GamesPanel.transform.position + new Vector3(60f, 0f));
			Drag(start, start - new Vector2(200f, 0f));
			Run(0.5f);

			// With no stars the same drag lands on a locked game: Begin is hidden, the locked
			// group says one star is needed, and Unlock opens the store page without leaving the
			// scene.
			Assert.False(Menu.Games.BeginBtn.gameObject.activeSelf);
			Assert.True(Menu.Games.LockedGroup.activeSelf);
			Assert.Equal("1", Menu.Games.StarsToUnlock.text);

			Press(Menu.Games.UnlockBtn, Menu.Store.Root);
			Assert.Equal("MainMenu", Application.loadedLevelName);
			NoErrors();
		}

		[Fact]
		public void OptionTogglesAreSavedAppliedAndKeptForTheNextRun()
		{
			OpenMenu();
			Press(Menu.Main.SettingsBtn, Menu.Options.Root);
			// Music starts on; each toggle is then tapped once, turning music, sounds, help and
			// the pill offer off, and volumes of 0 show the audio settings took effect at once.
			Assert.True(Menu.Options.MusicBtn.IsDown());

			Tap(Menu.Options.MusicBtn.gameObject);
			Tap(Menu.Options.SoundsBtn.gameObject);
			Tap(Menu.Options.HelpBtn.gameObject);
			Tap(Menu.Options.MiraclePillsBtn.gameObject);
			Run(2f);
			Assert.Equal(0f, GBAudioManager.Instance.MusicVolume);
			Assert.Equal(0f, AudioListener.volume);

			Press(Menu.Options.AboutBtn, Menu.Options.AboutDialog);
			Assert.Equal("The DorriNix version 0.0.000", Menu.Options.AboutDialog.GetComponent<PBAboutDialog>().text.text);
			Tap(Menu.Options.AboutDialogCloseBtn.gameObject);
			Run(1.5f);
			Assert.False(Menu.Options.AboutDialog.activeSelf);

			// After Restart all four settings read back false from the save, and applying the
			// saved audio settings gives a music volume of 0 again.
			Restart();
			PBSaveData.PBGlobals globals = PBSaveData.Instance.Globals;
			Assert.False(globals.PlayMusic.Value);
			Assert.False(globals.PlaySFX.Value);
			Assert.False(globals.ShowInstructions.Value);
			Assert.False(globals.ShowMiraclePill.Value);
			PBSaveData.Instance.SetAudioVolume();
			Assert.Equal(0f, GBAudioManager.Instance.MusicVolume);
			NoErrors();
		}

		[Fact]
		public void TheStoreCountsTheVisitAndAnUnpaidPurchaseGrantsNothing()
		{
			OpenMenu();
			Press(Menu.Main.ShopBtn, Menu.Store.Root);
			// Opening the store unlocks the fifth meta achievement.
			Assert.True(PBAchievements.Instance.Meta_Achievements.Achievement05.IsUnlocked());

			Tap(Menu.Store.MiraclePillBtn.gameObject);
			RunUntil(() => AndroidMessage.Open.Count > 0, 3f, "the purchase alert");
			Assert.Equal("Purchase Failed", AndroidMessage.Open[0].title);
			AndroidMessage.Open[0].Press();
			// The unpaid purchase grants nothing, so the pill count is still the free allowance.
			Assert.Equal(PBSaveData.FREE_PILL_COUNT, PBSaveData.Instance.Globals.GetMiraclePillCount());

			Tap(Menu.Store.Max.gameObject);
			Run(2.5f);
			// Tapping Max and waiting unlocks the second meta achievement.
			Assert.True(PBAchievements.Instance.Meta_Achievements.Achievement02.IsUnlocked());

			Press(Menu.Store.BackBtn, Menu.Main.Root);
			Assert.False(Menu.Store.Root.activeSelf);
			NoErrors();
		}

		[Fact]
		public void TheAwardsPageCountsClearsTheNewBadgeAndGivesTheLinkAwards()
		{
			// Raising the achievement to 100 before the menu opens makes it new, so the badge
			// reads 1; the awards page shows it unlocked and marked new, and viewing it clears the
			// flag.
			PBAchievements.Instance.Game1_Achievements.Achievement01.Update(100);
			OpenMenu();
			Assert.Equal("1", Menu.Main.NewAwardOrdinal.text);

			Press(Menu.Main.AwardsBtn, Menu.Awards.Root);
			Assert.Equal("1/26", Menu.Awards.AwardsCounterText.text);
			PBAwardController eels = Menu.Awards.AwardsGroup.GetComponentsInChildren<PBAwardController>().First(a => a.gameOrdinal == 1 && a.awardOrdinal == 1);
			Assert.True(eels.unlockedGroup.activeSelf);
			Assert.True(eels.newImage.activeSelf);
			Assert.False(PBAchievements.Instance.Game1_Achievements.Achievement01.IsNew());

			Tap(Menu.Awards.TwitterBtn.gameObject);
			Run(1.5f);
			Assert.Contains("https://twitter.com/Rentavel", Host.OpenedURLs);
			// The Twitter button opens its address and adds a second award, so the counter goes
			// from 1 to 2 of 26.
			Assert.Equal("2/26", Menu.Awards.AwardsCounterText.text);

			Press(Menu.Awards.BackBtn, Menu.Main.Root);
			// Back on the main page, the new-award badge is gone.
			Assert.False(Menu.Main.NewAwardNotificationGroup.activeSelf);
			NoErrors();
		}

		[Fact]
		public void TheRateDialogShowsOnceWhenTheThirdGameOpensAndOkGivesTheReviewAward()
		{
			PBAchievements.PBGame1Achievements eels = PBAchievements.Instance.Game1_Achievements;
			eels.Achievement01.Unlock(false);
			eels.Achievement02.Unlock(false);
			eels.Achievement03.Unlock(false);
			OpenMenu();

			// Three stars in the first game open the third game, so the rate dialog shows on
			// arrival with the time scale at 0.
			Assert.True(Menu.Main.RateDialog.gameObject.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Run(1f);
			// OK opens the review address, unlocks the first meta achievement, restores the time
			// scale to 1 and closes the dialog; coming back from the options page must not show it
			// again.
			Tap(Menu.Main.RateDialog.OkButton.gameObject);
			Run(1.5f);
			Assert.Contains(PBMainMenuController.ReviewURL(), Host.OpenedURLs);
			Assert.True(PBAchievements.Instance.Meta_Achievements.Achievement01.IsUnlocked());
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Menu.Main.RateDialog.gameObject.activeSelf);

			Press(Menu.Main.SettingsBtn, Menu.Options.Root);
			Press(Menu.Options.BackBtn, Menu.Main.Root);
			Assert.False(Menu.Main.RateDialog.gameObject.activeSelf);
			NoErrors();
		}

		[Fact]
		public void EscapeOnTheMainPageQuits()
		{
			OpenMenu();
			// A single frame of Escape on the main page asks the application to quit.
			Host.SetKey(KeyCode.Escape, true);
			Host.Frame(Step);
			Host.SetKey(KeyCode.Escape, false);
			Run(0.5f);
			Assert.True(Host.QuitRequested);
		}
	}
}
