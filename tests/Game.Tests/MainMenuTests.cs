using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	public class MainMenuTests : GameTest
	{
		private PBMainMenuController Menu;

		private void OpenMenu()
		{
			Host.RegisterScene("MainMenu", () => Menu = MenuScene.Build());
			Application.LoadLevel("MainMenu");
			Host.Frame(Step);
			RunUntil(() => Menu.Main.Root.activeSelf, 2f, "the main page");
			Run(1f);
		}

		[Fact]
		public void PlayPicksTheGameByScrollingAndBeginLoadsIt()
		{
			// One star earned, so the second game (three stars needed for the third) is open.
			PBAchievements.Instance.Game1_Achievements.Achievement01.Unlock(false);
			OpenMenu();

			Tap(Menu.Main.PlayBtn.gameObject);
			RunUntil(() => Menu.Games.Root.activeSelf, 3f, "the game select page");
			Run(1f);
			Assert.Equal("1/20", Menu.Games.StarCount.text);

			Vector2 start = Screen(Menu.Games.GamesPanel.transform.position + new Vector3(60f, 0f));
			Drag(start, start - new Vector2(200f, 0f));
			Run(0.5f);
			Assert.Equal(PBLeaderboards.CLIFFS_INDEX, PBSaveData.Instance.Globals.ActiveGameIndex.Value);
			Assert.True(Menu.Games.BeginBtn.gameObject.activeSelf);

			Tap(Menu.Games.BeginBtn.gameObject);
			RunUntil(() => Application.loadedLevelName == "Game2", 5f, "Game2 to load");
			Assert.True(Host.ActivityIndicatorShowing);
			NoErrors();
		}
	}
}
