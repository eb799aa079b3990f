using DorriNix;
using Rentavel;
using UnityEngine;
using Xunit;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>The Steel game, played by taps and swipes.</summary>
	public abstract class SteelGameTest : MiniGameTest<PBSteelGameController>
	{
		protected SteelGameTest() : base("Game3", PBLeaderboards.STEEL_INDEX, SteelScene.Build) { }

		/// <summary>Skips the slideshow (help off, so no instructions) and waits for play.</summary>
		protected void StartPlaying()
		{
			SkipSlideshow();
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
