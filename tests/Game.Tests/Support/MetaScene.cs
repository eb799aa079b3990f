/*
 * Builds the bare GameMeta GUI in code and returns its controller, with every dialog and display
 * hooked up. Build lays out the black screen, slideshow, four instruction panels, the HUD and the
 * pause and miracle dialogs, then calls BuildGameOver, then adds the award banner. BuildGameOver
 * adds the game-over panel with its leaderboard of three slots and eight computer players. Buttons
 * on the pause and miracle dialogs come from RealTimeButton, while the game-over buttons are
 * plain. SetField assigns a field by name through reflection.
 */
using System.Reflection;
using DorriNix;
using Rentavel;
using UnityEngine;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>
	/// The plainest GameMeta scene that every game loads beside its own: the shared GUI with its
	/// slideshow, instructions, HUD, pause, miracle and game-over dialogs, leaderboard and award
	/// banner.
	/// </summary>
	public static class MetaScene
	{
		public static PBGameGUIController Build()
		{
			PBGameGUIController gui = Obj<PBGameGUIController>("GameGUI");
			// The controller's own object is the root that everything else hangs under.
			gui.Root = gui.gameObject;
			gui.LayoutCamera = Obj("LayoutCamera", gui.Root);
			// The black screen gets only an OUT tween.
			gui.BlackScreen = Tweened("BlackScreen", gui.Root, Out);

			gui.Slideshow = new PBSlideshow();
			gui.Slideshow.root = Obj("Slideshow", gui.Root);
			gui.Slideshow.slide1 = Obj("Slide1", gui.Slideshow.root);
			gui.Slideshow.slide2 = Obj("Slide2", gui.Slideshow.root);
			gui.Slideshow.slide3 = Obj("Slide3", gui.Slideshow.root);
			gui.Slideshow.fader = Obj("Fader", gui.Slideshow.root);

			gui.Instructions = Obj<PBInstructionsDialog>("Instructions", gui.Root);
			gui.Instructions.root = Obj("InstructionsPanel", gui.Instructions.gameObject);
			// The four panels are named Game1 to Game4.
			gui.Instructions.gameInstructions = new GameObject[4];
			for (int i = 0; i < 4; i++) gui.Instructions.gameInstructions[i] = Obj("Game" + (i + 1), gui.Instructions.root);

			PBHud hud = gui.Hud = new PBHud();
			hud.root = Obj("Hud", gui.Root);
			hud.scoreRoot = Obj("Score", hud.root, 100f, 220f);
			hud.scoreText = Obj<EffectManager>("ScoreText", hud.scoreRoot);
			hud.heartRoot = Obj("Hearts", hud.root, 0f, 220f);
			hud.hearts = new GameObject[PBHud.MAX_HEARTS];
			// The hearts sit 20 apart from the heart root. Their number comes from
			// PBHud.MAX_HEARTS.
			for (int i = 0; i < hud.hearts.Length; i++) hud.hearts[i] = Obj("Heart" + i, hud.heartRoot, 20f * i);
			// Pause is at x -130, left of the hearts at 0 and the score at 100, all on y 220.
			hud.pauseButton = Button("Pause", hud.root, -130f, 220f);

			// Dialogs sit in front of the game (nearer the camera), so taps reach them first.
			gui.PauseDialog = Obj<PBPauseDialog>("PauseDialog", gui.Root);
			gui.PauseDialog.transform.localPosition = new Vector3(0f, 0f, -2f);
			gui.PauseDialog.black = Obj("black", gui.PauseDialog.gameObject);
			gui.PauseDialog.background = Obj("panel", gui.PauseDialog.gameObject);
			// Both buttons go through RealTimeButton.
			gui.PauseDialog.resumeButton = RealTimeButton("Resume", gui.PauseDialog.background, -60f, 0f);
			gui.PauseDialog.menuButton = RealTimeButton("Menu", gui.PauseDialog.background, 60f, 0f);

			PBMiracleDialog miracle = gui.MiracleDialog = Obj<PBMiracleDialog>("MiracleDialog", gui.Root);
			miracle.transform.localPosition = new Vector3(0f, 0f, -2f);
			miracle.black = Obj("black", miracle.gameObject);
			// The backdrop goes 1 back from the dialog, behind the panel. Its 320 by 480 box
			// covers the whole view, and its message sender points at the miracle dialog.
			miracle.black.transform.localPosition = new Vector3(0f, 0f, 1f);
			miracle.black.AddComponent<BoxCollider2D>().size = new Vector2(320f, 480f);
			miracle.black.AddComponent<GBMessageSender>().receiver = miracle;
			miracle.background = Obj("panel", miracle.gameObject);
			miracle.meter = Obj("meter", miracle.background, 0f, 50f);
			miracle.usePillButton = RealTimeButton("UsePill", miracle.background, 0f, -40f);
			miracle.pillCount = Text("PillCount", miracle.background);

			BuildGameOver(gui);

			gui.AchievementBanner = Obj<PBAchievementBanner>("AwardBanner", gui.Root);
			gui.AchievementBanner.BannerRoot = Obj("Banner", gui.AchievementBanner.gameObject, 0f, 180f);
			gui.AchievementBanner.Description = Text("Text", gui.AchievementBanner.BannerRoot);
			return gui;
		}

		/// <summary>Buttons on dialogs that stop game time animate in real time.</summary>
		private static PBButton RealTimeButton(string name, GameObject parent, float x, float y)
		{
			PBButton b = Button(name, parent, x, y);
			b.UseRealTime = true;
			return b;
		}

		private static void BuildGameOver(PBGameGUIController gui)
		{
			PBGameOverDialog over = gui.GameOver = Obj<PBGameOverDialog>("GameOver", gui.Root);
			// Like the pause and miracle dialogs, this sits at z -2. Its replay and menu buttons
			// are plain buttons, not real-time ones.
			over.transform.localPosition = new Vector3(0f, 0f, -2f);
			over.root = Obj("GameOverPanel", over.gameObject);
			over.replayButton = Button("Replay", over.root, -60f, -180f);
			over.menuButton = Button("Menu", over.root, 60f, -180f);
			over.newHighScoreText = Obj("NewHighScore", over.root);
			over.score = Obj<EffectManager>("Score", over.root);
			over.unlocked = Obj("Unlocked", over.root);
			over.AwardText = Text("AwardText", over.root);
			over.AwardProgress = Text("AwardProgress", over.root);
			over.AwardComplete = Obj("AwardComplete", over.root);
			over.AllAwardsComplete = Obj("AllComplete", over.root);
			over.movieImage = new GameObject[4];
			for (int i = 0; i < 4; i++) over.movieImage[i] = Obj("Movie" + (i + 1), over.root);

			PBLeaderboardController board = over.Leaderboard = Obj<PBLeaderboardController>("Leaderboard", over.root);
			board.LoginGroup = Obj("Login", board.gameObject);
			board.LoginButton = Button("LoginButton", board.LoginGroup, 0f, -120f);
			board.MaxFieldWidthObject = Obj("FieldWidth", board.gameObject);
			board.MaxFieldWidthObject.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(200, 20);
			board.Slots = new PBLeaderboardSlot[3];
			for (int i = 0; i < board.Slots.Length; i++)
			{
				// The three slots sit at y 60, 20 and -20, 40 apart.
				PBLeaderboardSlot slot = board.Slots[i] = Obj<PBLeaderboardSlot>("Slot" + i, board.gameObject, 0f, 60f - 40f * i);
				slot.PictureFrame = Obj("Frame", slot.gameObject);
				slot.PictureFrameBack = Obj("FrameBack", slot.gameObject);
				slot.Picture = Obj<GBResolutionSelector>("Picture", slot.gameObject);
				slot.DefaultPicture = Obj("DefaultPicture", slot.gameObject);
				slot.LocalPlayerHighlight = Obj("Highlight", slot.gameObject);
				slot.Rank = Text("Rank", slot.gameObject);
				slot.Name = Text("Name", slot.gameObject);
				slot.Score = Text("Score", slot.gameObject);
			}
			board.AiScores = new PBAiLeaderboardScore();
			// Each of the eight players gets a name, a score and a photo object.
			board.AiScores.Players = new PBAiLeaderboardScore.PBAiLeaderboardPlayer[8];
			for (int i = 0; i < board.AiScores.Players.Length; i++)
			{
				board.AiScores.Players[i] = new PBAiLeaderboardScore.PBAiLeaderboardPlayer
				{
					name = "Computer " + (i + 1),
					score = 1000 * (i % 2 + 1),
					photo = Obj<GBResolutionSelector>("AiPhoto" + i, board.gameObject),
				};
			}
		}

		/// <summary>Sets a serialized private field, as the scene file would.</summary>
		public static void SetField(object target, string field, object value)
		{
			// GetField returns null for a name it cannot find, and SetValue then throws
			// NullReferenceException. With these flags a private field declared on a base class is
			// not found either.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}
	}
}
