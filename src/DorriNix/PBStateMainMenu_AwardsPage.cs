/*
 * State for the Awards page. Entering activates the page, caches its tweens, registers the back,
 * social and review buttons, refreshes counters and award visuals, fades the menu music out and
 * starts the awards group sliding in. The social and review buttons open an external page and
 * advance a meta achievement. A delayed refresh then saves and redraws the page while it stays
 * open. Leaving fades the music back in and stops any pending refresh or slide-in.
 */
using UnityEngine;
using System.Collections;
using Rentavel;
using System;
using System.Collections.Generic;

namespace DorriNix {
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBStateMainMenu_AwardsPage : PBStateMainMenu_Base
	{
		public const string NAME = "Awards Page";

		/// <summary>
		/// This is a separate tag so the awards group's in-tween is not part of the IN set that
		/// base DoAction plays after its 0.2 second wait. It is started at enable instead.
		/// </summary>
		private const string AWARDS_IN_TAG = "AwardsIn";
		/// <summary>
		/// Both fades move toward their target over 2 seconds. The fade-out target is silence.
		/// </summary>
		private const float fadeSeconds = 2f;
		private const float fadeVolume = 0f;

		/// <summary>
		/// Both fade coroutines share this start time, so a running fader is stopped before a new
		/// one starts.
		/// </summary>
		private float fadeStartTime;
		private GBCoroutine awardsInTween;
		private GBCoroutine musicFader;

		private GBCoroutine refresher;

		public PBStateMainMenu_AwardsPage()
		{
		}

		// ===============================================
		protected override void DoPreloadArt()
		{
			Controller.Awards.Root.Preload();
		}

		// ===============================================
		public override GBStartNextState DoEnable()
		{
			base.DoEnable();

			Controller.Awards.Activate();

			if(!this.TweenCache.Contains(IN_TWEEN_TAG)) {
				this.TweenCache.Add(IN_TWEEN_TAG, new GBCoroutine[]{
					GBTween.CreateFromObject(Controller.Awards.BackBtn.gameObject, IN_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Awards.Title, IN_TWEEN_TAG, false)
				});

				this.TweenCache.Add(OUT_TWEEN_TAG, new GBCoroutine[]{
					GBTween.CreateFromObject(Controller.Awards.BackBtn.gameObject, OUT_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Awards.Title, OUT_TWEEN_TAG, false),
					GBTween.CreateFromObject(Controller.Awards.AwardsGroup, OUT_TWEEN_TAG, false)
				});
			}

			// main buttons
			RegisterButton(Controller.Awards.BackBtn);
			RegisterButton(Controller.Awards.TwitterBtn);
			RegisterButton(Controller.Awards.FacebookBtn);
			RegisterButton(Controller.Awards.PostReviewBtn);

			Controller.Awards.UpdateCounters();
			Controller.Awards.UpdateAwards();

			// change tunes
			if(this.musicFader != null) {
				// Stops a fade left running from an earlier visit so that two faders do not fight
				// over the volume.
				this.musicFader.Stop();
			}

			this.musicFader = new GBCoroutine(this.MusicFadeOut, null);			
			StartCoroutine(this.musicFader, GBCoroutineStartCycle.Update);

			// hackery so awards will scroll in during the room animate in.
			if(!this.TweenCache.Contains(AWARDS_IN_TAG)) {
				this.TweenCache.Add(AWARDS_IN_TAG, GBTween.CreateFromObject(Controller.Awards.AwardsGroup, IN_TWEEN_TAG, false));
			}
			// The tween is kept so DoDisable can stop it if the page is left before the slide-in
			// ends.
			this.awardsInTween = this.TweenCache.CreateTween(AWARDS_IN_TAG);
			StartCoroutine(this.awardsInTween, GBCoroutineStartCycle.Update);

			// restore high score bonus sonuds.
			GBAudioManager.Instance.SfxVolume = 1;

			return null;
		}

		/// <summary>
		/// This runs only when the music setting is above zero. Each frame it lerps from the
		/// current volume toward 0 with t = elapsed / 2 s, measured in real time so time scale has
		/// no effect. At 1 s, t is 0.5 and that frame halves the current volume. Because Lerp
		/// clamps t, the volume reaches exactly 0 by 2 s and the loop ends.
		/// </summary>
		IEnumerator MusicFadeOut()
		{
			if(GBAudioManager.Instance.MusicVolume > 0) {
				this.fadeStartTime = Time.realtimeSinceStartup;

				while(Controller.Background.MenuMusic.volume > fadeVolume) {
					Controller.Background.MenuMusic.volume = Mathf.Lerp(Controller.Background.MenuMusic.volume, fadeVolume, (Time.realtimeSinceStartup - fadeStartTime) / fadeSeconds);
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
		}

		/// <summary>
		/// Mirror of MusicFadeOut, with the same 2 second lerp toward full volume 1.
		/// </summary>
		IEnumerator MusicFadeIn()
		{
			if(GBAudioManager.Instance.MusicVolume > 0) {
				this.fadeStartTime = Time.realtimeSinceStartup;

				while(Controller.Background.MenuMusic.volume < 1f) {
					Controller.Background.MenuMusic.volume = Mathf.Lerp(Controller.Background.MenuMusic.volume, 1f, (Time.realtimeSinceStartup - fadeStartTime) / fadeSeconds);
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
		}

		// ===============================================
		public override void DoDisable()
		{
			base.DoDisable();

			Controller.Awards.Deactivate();

			// Replaces the fade-out started on entry with a fade-in, so the menu music comes back
			// as the page closes.
			this.musicFader.Stop();
			this.musicFader = new GBCoroutine(this.MusicFadeIn, null);			
			StartCoroutine(this.musicFader, GBCoroutineStartCycle.Update);

			// stop refresh
			if(refresher != null) {
				refresher.Stop();
			}

			// stop leftover awards splash if needed.
			if(awardsInTween != null) {
				awardsInTween.Stop();
			}

			// set volume of high score so background music doesn't bother it.
			PBSaveData.Instance.SetAudioVolume();
		}

		// ===============================================
		protected override string ProcessEscapeKey()
		{
			return "Menu Main Page";
		}

		// ===============================================
		protected override string ProcessButtonPress(GBButton button)
		{
			if(button == Controller.Awards.BackBtn) {
				return "Menu Main Page";
			}

			if(button == Controller.Awards.TwitterBtn) {

				string url = "https://twitter.com/Rentavel";
				Application.OpenURL(url);

				// Opens the page and advances meta achievement 06 by one. Returning null below
				// keeps this page open, so the base loop waits for the next press.
				PBAchievements.Instance.Meta_Achievements.Achievement06.Update(1);
				DoDelayRefresh();
			}

			if(button == Controller.Awards.FacebookBtn) {
				string url = "https://www.facebook.com/rentavel";
				Application.OpenURL(url);

				PBAchievements.Instance.Meta_Achievements.Achievement04.Update(1);
				DoDelayRefresh();
			}

			if(button == Controller.Awards.PostReviewBtn) {
				OpenReviewURLAndGiveAward();
				DoDelayRefresh();
			}

			return null;
		}

		// ===============================================
		public static void OpenReviewURLAndGiveAward()
		{
			// This is static and does not refresh the page, so callers outside this state can use
			// it. The button handler here schedules the refresh itself.
			string url = PBMainMenuController.ReviewURL();
			Application.OpenURL(url);

			PBAchievements.Instance.Meta_Achievements.Achievement01.Update(1);
		}

		// ===============================================
		private void DoDelayRefresh()
		{
			// Restarting drops any pending refresh, so rapid presses end in a single refresh 0.25
			// s after the last one.
			if(refresher != null) {
				refresher.Stop();
			}

			refresher = new GBCoroutine(this.DelayRefreshAction, null);			
			StartCoroutine(refresher, GBCoroutineStartCycle.Update);
		}

		// ===============================================
		IEnumerator DelayRefreshAction()
		{
			// Achievements are saved first. After the 0.25 s wait the counters and award visuals
			// are redrawn from the updated data.
			PBAchievements.Instance.Save();

			yield return new GBWaitForSeconds(0.25f);

			Controller.Awards.UpdateCounters();
			Controller.Awards.UpdateAwards();
		}

		// ===============================================
		public override string Name()
		{
			return NAME;
		}
	}
}
