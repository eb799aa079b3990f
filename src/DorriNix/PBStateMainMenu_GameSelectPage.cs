/*
 * State for the game select page. Entering activates the page, caches its tweens, registers four
 * buttons, scrolls to the saved game and forces one info redraw. It then starts a loop that checks
 * the scroll selection every frame. When the selection changes, the saved ActiveGameIndex is
 * rewritten, the page redraws and any pointer tween restarts. Begin and Unlock both lead to the
 * Fade Out state, and Unlock passes a shared object as luggage so Fade Out routes to the store.
 */
using UnityEngine;
using System.Collections;
using Rentavel;
using System;
using System.Collections.Generic;

namespace DorriNix {
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBStateMainMenu_GameSelectPage : PBStateMainMenu_Base
	{
		public const string NAME = "Game Select Page";

		private GBCoroutine Updater;
		private GBTween PointerMover;

		public PBStateMainMenu_GameSelectPage()
		{
		}

		// ===============================================
		public static object UnlockFromGameSelect = new object();

		// ===============================================
		protected override void DoPreloadArt()
		{
			Controller.Games.Root.Preload();
		}

		// ===============================================
		public override GBStartNextState DoEnable()
		{
			base.DoEnable();

			this.LuggageForNextState = null;

			Controller.Games.Activate();

			if(!this.TweenCache.Contains(IN_TWEEN_TAG)) {
				this.TweenCache.Add(IN_TWEEN_TAG, new GBCoroutine[]{
					GBTween.CreateFromObject(this.Controller.Games.BackBtn.gameObject, IN_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.Title, IN_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.PillCounter, IN_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.StarCounter, IN_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.GamesPanel, IN_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.BottomArea, IN_TWEEN_TAG, false)
				});

				this.TweenCache.Add(OUT_TWEEN_TAG, new GBCoroutine[]{
					GBTween.CreateFromObject(this.Controller.Games.BackBtn.gameObject, OUT_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.Title, OUT_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.PillCounter, OUT_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.StarCounter, OUT_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.GamesPanel, OUT_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Games.BottomArea, OUT_TWEEN_TAG, false),
				});
			}

			RegisterButton(Controller.Games.BackBtn);
			RegisterButton(Controller.Games.BeginBtn);
			RegisterButton(Controller.Games.UnlockBtn);
			RegisterButton(Controller.Games.ShowLeaderboardsBtn);

			Controller.Games.UpdateCounters();
			// The scroll is set to the saved index before the forced update. GetSelectedIndex then
			// reads back that same index instead of overwriting the saved value with a stale
			// scroll position.
			Controller.Games.ScrollLogic.SetToIndex(PBSaveData.Instance.Globals.ActiveGameIndex.Value);

			UpdateGameInfo(true);

			Updater = new GBCoroutine(UpdateGameInfoLoop, null);
			StartCoroutine(Updater, GBCoroutineStartCycle.Update);

			return null;
		}

		// ===============================================
		private void UpdateGameInfo(bool force = false)
		{
			int currentIndex = Controller.Games.ScrollLogic.GetSelectedIndex(0f);

			// Save data is written and the page redrawn only on a forced call or a real change.
			// Scrolling from 1 to 2 writes 2 and redraws once, and later frames that stay on 2 do
			// nothing.
			if(force || currentIndex != PBSaveData.Instance.Globals.ActiveGameIndex.Value) {
				PBSaveData.Instance.Globals.ActiveGameIndex.Value = currentIndex;

				// interrupt last movement
				if(PointerMover != null) {
					// Stops the previous pointer move so that two tweens never drive the pointer
					// at once.
					PointerMover.Stop();
				}

				PointerMover = Controller.Games.UpdateGameInfo();

				if(PointerMover != null) {
					StartCoroutine(PointerMover, GBCoroutineStartCycle.Update);
				}
			}
		}

		// ===============================================
		public IEnumerator UpdateGameInfoLoop()
		{
			while(true) {
				// In the editor only, releasing R forces a redraw on that frame.
				bool forceUpdate = Application.isEditor && Input.GetKeyUp("r");
				UpdateGameInfo(forceUpdate);

				yield return GBYieldInstructions.ContinueUpdate;
			}
		}


		// ===============================================
		public override void DoDisable()
		{
			base.DoDisable();

			Controller.Games.Deactivate();

			// The loop never ends on its own, so it must be stopped when the page is left.
			this.Updater.Stop();

			if(this.PointerMover != null) {
				this.PointerMover.Stop();
			}
		}

		// ===============================================
		protected override string ProcessEscapeKey()
		{
			return "Menu Main Page";
		}

		// ===============================================
		protected override string ProcessButtonPress(GBButton button)
		{
			if(button == this.Controller.Games.BackBtn) {
				return "Menu Main Page";
			}

			if(button == this.Controller.Games.BeginBtn) {
				// This 1-based game number matches what Fade Out loads. The analytics event
				// reports the current play count plus one. An out-of-range number logs a warning
				// and returns null, which keeps the page open.
				int gameIndex = PBSaveData.Instance.Globals.ActiveGameIndex.Value + 1;

				GBAnalytics.Instance.TrackDesignEventWithArea(
					"GameSelect",
					"StartGame",
					PBSaveData.Instance.Globals.GetGameAnalyticsName(),
					null,
					PBSaveData.Instance.GetCurrentGame().PlayCount.Value +1);

				if(gameIndex >= 1 && gameIndex <= PBSaveData.PLAYABLE_GAMES_COUNT)
				{
					return PBStateMainMenu_FadeOut.NAME;
				} else {
					GB.LogWarning("Attempt to start invalid game: " + gameIndex, GB.LogType.ALL);
					return null;
				}
			}

			if(button == this.Controller.Games.UnlockBtn) {
				// Fade Out checks this object by reference to send the player to the store instead
				// of starting a game.
				LuggageForNextState = UnlockFromGameSelect;
				return PBStateMainMenu_FadeOut.NAME;
			}

			if(button == Controller.Games.ShowLeaderboardsBtn) {
				// The leaderboard opens only when the active game has one. Either way null is
				// returned and the page stays open.
				if(PBLeaderboards.HasLeaderboard(PBSaveData.Instance.Globals.ActiveGameIndex.Value)) {
					string leaderboardId = PBLeaderboards.GetLeaderboardID(PBSaveData.Instance.Globals.ActiveGameIndex.Value);

					GBGameServices.Instance.ShowLeaderboardUI(leaderboardId);
				}
			}

			return null;
		}

		// ===============================================
		public override string Name()
		{
			return NAME;
		}
	}
}
