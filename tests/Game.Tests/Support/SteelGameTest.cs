using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>Loads the Steel game as the menu's Begin would, with the GameMeta scene beside it.</summary>
	public abstract class SteelGameTest : GameTest
	{
		protected PBSteelGameController Game;
		protected PBGameGUIController Gui;

		protected void LoadSteel()
		{
			PBSaveData.Instance.Globals.ActiveGameIndex.Value = PBLeaderboards.STEEL_INDEX;
			Host.RegisterScene("Game3", () => Game = SteelScene.Build());
			Host.RegisterScene("GameMeta", () => Gui = MetaScene.Build());
			Application.LoadLevel("Game3");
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

		/// <summary>Skips the slideshow with a tap (help off, so no instructions) and waits for play.</summary>
		protected void StartPlaying()
		{
			PBSaveData.Instance.Globals.ShowInstructions.Value = false;
			LoadSteel();
			RunUntilState(PBGameState_Slideshow.NAME, 2f);
			Run(0.5f);
			TapScreen();
			RunUntil(() => PBMetaGameLogic.Instance.AutoPauseEnabled, 5f, "play");
			Run(0.5f);
		}

		protected void Resume()
		{
			Tap(Gui.PauseDialog.resumeButton.gameObject);
			RunUntil(() => !Game.Machine.Paused(), 2f, "the game to resume");
			Assert.Equal(1f, Time.timeScale);
			Run(0.5f);
		}

		/// <summary>A quick swipe across the object: down beside it, across it, then up.</summary>
		protected static void Swipe(GameObject target)
		{
			Vector3 p = target.transform.position;
			Vector2 a = Screen(p + new Vector3(-30f, 0f));
			Vector2 b = Screen(p + new Vector3(30f, 0f));
			Host.SetMouse(a.x, a.y, true);
			Host.Frame(Step);
			Host.SetMouse(b.x, b.y, true);
			Host.Frame(Step);
			Host.SetMouse(b.x, b.y, false);
			Host.Frame(Step);
		}
	}
}
