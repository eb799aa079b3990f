/*
 * Builds a bare MainMenu scene in code and returns its controller. Build first makes the camera,
 * then the background with its looping music, clouds and tweened pieces. Five builders then each
 * create one page object and assign it to the controller. Each page's root sits under the
 * controller's own object, which acts as the root for all the UI. Buttons come from Kit.Button,
 * each with a 30 by 30 box. Tweens use the IN and OUT tags, and an OUT tween fades to clear while
 * an IN tween goes to white.
 */
using DorriNix;
using Rentavel;
using UnityEngine;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>
	/// The plainest MainMenu scene: the controller with every page, button, text and tween its
	/// states look up, laid out so that no two buttons on a page overlap.
	/// </summary>
	public static class MenuScene
	{
		/// <summary>
		/// The game strip holds GameCount tiles set GameSpacing apart, at x = 0, 100, 200, 300 and
		/// 400.
		/// </summary>
		public const int GameCount = 5;
		public const float GameSpacing = 100f;

		public static PBMainMenuController Build()
		{
			Camera();
			PBMainMenuController c = Obj<PBMainMenuController>("MainMenu");
			GameObject ui = c.gameObject;

			// The background and each page are plain objects made with new, not components. They
			// only hold references to the objects built here.
			c.Background = new PBMainBackground();
			c.Background.Root = Obj("Background", ui);
			c.Background.MenuMusic = Obj<AudioSource>("Music", c.Background.Root);
			// The clip is 60 seconds long and loops.
			c.Background.MenuMusic.clip = Clip("menu music", 60f);
			c.Background.MenuMusic.loop = true;
			c.Background.FadeOut = Tweened("FadeOut", c.Background.Root, In, Out);
			c.Background.UpperCloudA = Obj("UpperCloudA", c.Background.Root);
			c.Background.UpperCloudB = Obj("UpperCloudB", c.Background.Root);
			c.Background.CloudLowerLeftA = Obj("CloudLowerLeftA", c.Background.Root);
			c.Background.CloudLowerLeftB = Obj("CloudLowerLeftB", c.Background.Root);
			c.Background.CloudLowerRightA = Obj("CloudLowerRightA", c.Background.Root);
			c.Background.CloudLowerRightB = Obj("CloudLowerRightB", c.Background.Root);
			// Pillars and Leaves get only an IN tween, with no OUT.
			c.Background.Pillars = Tweened("Pillars", c.Background.Root, In);
			c.Background.Leaves = Tweened("Leaves", c.Background.Root, In);

			BuildMain(c, ui);
			BuildOptions(c, ui);
			BuildStore(c, ui);
			BuildGames(c, ui);
			BuildAwards(c, ui);
			return c;
		}

		private static void BuildMain(PBMainMenuController c, GameObject ui)
		{
			PBMainPage p = c.Main = new PBMainPage();
			p.Root = Obj("Main", ui);
			p.Logo = Tweened("Logo", p.Root, In, Out);
			p.NewGameNotificationGroup = Tweened("NewGames", p.Root, In, Out);
			p.NewGameOrdinal = Text("NewGamesCount", p.NewGameNotificationGroup);
			p.NewAwardNotificationGroup = Tweened("NewAwards", p.Root, In, Out);
			p.NewAwardOrdinal = Text("NewAwardsCount", p.NewAwardNotificationGroup);
			// Play at y 100 and Awards at y 40 are 60 apart. With 30 by 30 boxes they leave a 30
			// unit gap.
			p.PlayBtn = Button("Play", p.Root, 0f, 100f);
			Tweened(p.PlayBtn.gameObject, In, Out);
			p.AwardsBtn = Button("Awards", p.Root, 0f, 40f);
			Tweened(p.AwardsBtn.gameObject, In, Out);
			p.BottomBtnsGroup = Obj("BottomButtons", p.Root);
			// The three bottom buttons are 100 apart on y = -150.
			p.SettingsBtn = Button("Settings", p.BottomBtnsGroup, -100f, -150f);
			p.ShopBtn = Button("Shop", p.BottomBtnsGroup, 0f, -150f);
			p.MovieBtn = Button("Movie", p.BottomBtnsGroup, 100f, -150f);
			// TweenGroup copies the object's children at the moment it is called. It therefore has
			// to come after the three buttons are added, or its targets would be empty.
			TweenGroup(p.BottomBtnsGroup, In, Out);

			p.RateDialog = Obj<PBRateDialog>("RateDialog", p.Root);
			p.RateDialog.black = Obj("black", p.RateDialog.gameObject);
			p.RateDialog.background = Obj("panel", p.RateDialog.gameObject);
			// The two rate buttons sit at -60 and 60 on the panel, so their boxes do not meet.
			p.RateDialog.OkButton = Button("RateOk", p.RateDialog.background, -60f, 0f);
			p.RateDialog.NeverButton = Button("RateNever", p.RateDialog.background, 60f, 0f);
			// The dialog stops game time, so its buttons animate in real time.
			((PBButton)p.RateDialog.OkButton).UseRealTime = true;
			((PBButton)p.RateDialog.NeverButton).UseRealTime = true;
			// The dialog starts inactive.
			p.RateDialog.gameObject.SetActive(false);
		}

		private static void BuildOptions(PBMainMenuController c, GameObject ui)
		{
			PBOptionsPage p = c.Options = new PBOptionsPage();
			p.Root = Obj("Options", ui);
			p.Title = Tweened("Title", p.Root, In, Out);
			p.BackBtn = Button("Back", p.Root, -130f, 200f);
			Tweened(p.BackBtn.gameObject, In, Out);
			p.MiddleBtnsGroup = Tweened("Middle", p.Root, In, Out);
			// The last argument, true, makes these toggle buttons. Music, Sounds and MiraclePills
			// form a row at y 100, and Help sits below Music at (-100, 40).
			p.MusicBtn = Button("Music", p.MiddleBtnsGroup, -100f, 100f, true);
			p.SoundsBtn = Button("Sounds", p.MiddleBtnsGroup, 0f, 100f, true);
			p.MiraclePillsBtn = Button("MiraclePills", p.MiddleBtnsGroup, 100f, 100f, true);
			p.HelpBtn = Button("Help", p.MiddleBtnsGroup, -100f, 40f, true);
			p.BottomBtnsGroup = Tweened("Bottom", p.Root, In, Out);
			p.TweasureBtn = Button("Tweasure", p.BottomBtnsGroup, -100f, -100f);
			p.MoreGamesBtn = Button("MoreGames", p.BottomBtnsGroup, 0f, -100f);
			p.AboutBtn = Button("About", p.BottomBtnsGroup, 100f, -100f);
			// Restore sits 60 below MoreGames, so their boxes do not meet.
			p.RestoreBtn = Button("Restore", p.BottomBtnsGroup, 0f, -160f);
			p.AboutDialog = Tweened("AboutDialog", p.Root, In, Out);
			PBAboutDialog about = p.AboutDialog.AddComponent<PBAboutDialog>();
			about.text = Text("AboutText", p.AboutDialog, "The DorriNix version {version}");
			p.AboutDialogCloseBtn = Button("AboutClose", p.AboutDialog, 0f, -200f);
			p.TurnHelpOffDialog = new GBAudioClip(Clip("help off"), p.Root);
		}

		private static void BuildStore(PBMainMenuController c, GameObject ui)
		{
			PBStorePage p = c.Store = new PBStorePage();
			p.Root = Obj("Store", ui);
			p.Title = Tweened("Title", p.Root, In, Out);
			p.BackBtn = Button("Back", p.Root, -130f, 200f);
			Tweened(p.BackBtn.gameObject, In, Out);
			// Max is built as a plain GBTweenButton through Button<T>, not as a PBButton.
			p.Max = Button<GBTweenButton>("Max", p.Root, 100f, 150f);
			// Max and the pill lines get only an IN tween.
			Tweened(p.Max.gameObject, In);
			p.MiraclePillLines = Tweened("PillLines", p.Root, In);
			p.StoreButtonsGroup = Tweened("StoreButtons", p.Root, In, Out);
			// The three store buttons are 70 apart on y, at 50, -20 and -90.
			p.MiraclePillBtn = Button("BuyPills", p.StoreButtonsGroup, 0f, 50f);
			p.UnlockGamesBtn = Button("UnlockGames", p.StoreButtonsGroup, 0f, -20f);
			p.UnlockAwardsBtn = Button("UnlockAwards", p.StoreButtonsGroup, 0f, -90f);
		}

		private static void BuildGames(PBMainMenuController c, GameObject ui)
		{
			PBGameSelectPage p = c.Games = new PBGameSelectPage();
			p.Root = Obj("Games", ui);
			p.Title = Tweened("Title", p.Root, In, Out);
			p.StarCounter = Tweened("StarCounter", p.Root, In, Out);
			p.StarCount = Text("StarCount", p.StarCounter);
			p.PillCounter = Tweened("PillCounter", p.Root, In, Out);
			p.PillCount = Text("PillCount", p.PillCounter);
			p.BackBtn = Button("Back", p.Root, -130f, 200f);
			Tweened(p.BackBtn.gameObject, In, Out);

			// The scrolling strip of game tiles, over a panel the finger drags on.
			p.GamesPanel = Tweened("GamesPanel", p.Root, In, Out);
			// The 320 by 120 box covers the strip's band across the whole view width. Its local z
			// of 1 puts it behind the buttons on this page.
			p.GamesPanel.AddComponent<BoxCollider2D>().size = new Vector2(320f, 120f);
			p.GamesPanel.transform.localPosition = new Vector3(0f, 60f, 1f);
			GameObject strip = Obj("Strip", p.GamesPanel);
			p.ScrollLogic = p.GamesPanel.AddComponent<GuiSlideable>();
			p.ScrollLogic.interfaceGui = strip.transform;
			p.ScrollLogic.guiStart = Obj("Start", p.GamesPanel).transform;
			// Start is at x 0, Spacer one GameSpacing along, and End at 400, which is the last
			// tile's x. itemDelta gives the same 100.
			p.ScrollLogic.guiItemSpacer = Obj("Spacer", p.GamesPanel, GameSpacing).transform;
			p.ScrollLogic.guiEnd = Obj("End", p.GamesPanel, GameSpacing * (GameCount - 1)).transform;
			p.ScrollLogic.verticalScroll = false;
			p.ScrollLogic.itemDelta = GameSpacing;
			for (int g = 0; g < GameCount; g++)
			{
				// Tile g is placed at x = g * 100 on the strip, which is the part the scroll logic
				// moves.
				PBGameDisplay tile = Obj<PBGameDisplay>("Game" + (g + 1), strip, g * GameSpacing);
				tile.gameIdx = g;
				// Every tile gets GameCount screenshot and title objects, one for each game.
				tile.screenShots = new GameObject[GameCount];
				tile.titles = new GameObject[GameCount];
				for (int i = 0; i < GameCount; i++)
				{
					tile.screenShots[i] = Obj("Shot" + i, tile.gameObject);
					tile.titles[i] = Obj("Title" + i, tile.gameObject);
				}
				tile.newOverlay = Obj("New", tile.gameObject);
				tile.lockedOverlays = Obj("Locked", tile.gameObject);
				tile.upsellOverlays = Obj("ComingSoon", tile.gameObject);
			}

			p.Pointer = Obj("Pointer", p.Root);
			// Both arrays take their size from the save data's star limit.
			p.PointerLocs = new GameObject[PBSaveData.PBGameData.MAX_STARS_PER_GAME];
			p.Stars = new PBMenuStar[PBSaveData.PBGameData.MAX_STARS_PER_GAME];
			for (int i = 0; i < p.Stars.Length; i++)
			{
				// Pointer spot i is at x = -100 + 50i, 20 below star i: 0 gives -100 and 4 gives
				// 100.
				p.PointerLocs[i] = Obj("PointerAt" + i, p.Root, -100f + 50f * i, -40f);
				p.Stars[i] = Obj<PBMenuStar>("Star" + i, p.Root, -100f + 50f * i, -20f);
				p.Stars[i].empty = Obj("empty", p.Stars[i].gameObject);
				p.Stars[i].filled = Obj("filled", p.Stars[i].gameObject);
			}
			p.ChallangeInfoGroup = Obj("ChallengeInfo", p.Root);
			p.CompletedGroup = Obj("Completed", p.ChallangeInfoGroup);
			p.InProgressGroup = Obj("InProgress", p.ChallangeInfoGroup);
			p.LockedGroup = Obj("Locked", p.ChallangeInfoGroup);
			p.StarsToUnlock = Text("StarsToUnlock", p.LockedGroup);
			p.ChallengeDescription = Text("ChallengeDescription", p.InProgressGroup);
			p.ChallengeProgressText = Text("ChallengeProgress", p.InProgressGroup);
			p.HighScoreTitle = Obj("HighScoreTitle", p.Root);
			p.HighScoreCount = Text("HighScore", p.Root);

			p.BottomArea = Tweened("BottomArea", p.Root, In, Out);
			p.BeginBtn = Button("Begin", p.BottomArea, 0f, -150f);
			p.UnlockBtn = Button("Unlock", p.BottomArea, 0f, -150f);
			p.ShowLeaderboardsBtn = Button("Leaderboards", p.BottomArea, 100f, -150f);
		}

		private static void BuildAwards(PBMainMenuController c, GameObject ui)
		{
			PBAwardsPage p = c.Awards = new PBAwardsPage();
			p.Root = Obj("Awards", ui);
			p.Title = Tweened("Title", p.Root, In, Out);
			p.AwardsCounterGroup = Obj("Counter", p.Root);
			p.AwardsCounterText = Text("CounterText", p.AwardsCounterGroup);
			p.BackBtn = Button("Back", p.Root, -130f, 200f);
			Tweened(p.BackBtn.gameObject, In, Out);
			p.TwitterBtn = Button("Twitter", p.Root, -100f, -200f);
			p.FacebookBtn = Button("Facebook", p.Root, 0f, -200f);
			p.PostReviewBtn = Button("PostReview", p.Root, 100f, -200f);
			p.AwardsGroup = Tweened("AwardsGroup", p.Root, In, Out);
			// The groups hold 6, 5, 5, 5 and 5 awards, 26 in all. gameOrdinal runs from 0 and
			// awardOrdinal from 1, so the first is named "Award0-1".
			int[] awardsPerGroup = { 6, 5, 5, 5, 5 };
			for (int g = 0; g < awardsPerGroup.Length; g++)
			{
				for (int a = 1; a <= awardsPerGroup[g]; a++)
				{
					PBAwardController award = Obj<PBAwardController>("Award" + g + "-" + a, p.AwardsGroup);
					award.gameOrdinal = g;
					award.awardOrdinal = a;
					award.lockedGroup = Obj("Locked", award.gameObject);
					award.lockedTextA = Text("LockedA", award.lockedGroup);
					award.lockedTextB = Text("LockedB", award.lockedGroup);
					award.unlockedGroup = Obj("Unlocked", award.gameObject);
					award.quoteText = Text("Quote", award.unlockedGroup);
					award.soundBtn = Button("Sound", award.unlockedGroup, 0f, 0f);
					// Each award's sound button starts inactive.
					award.soundBtn.gameObject.SetActive(false);
					award.newImage = Obj("New", award.gameObject);
				}
			}
		}
	}
}
