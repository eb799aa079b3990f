/*
 * Resets the menu scene to its base look, then hands over to the main page. On enable it hides any
 * activity indicator and the store's fade-out layer, turns on the background and turns off the
 * options, store, games and awards pages. It also starts looping cloud tweens and the in tweens
 * for the pillars and leaves, applies saved audio volumes and preloads the games page art. It
 * takes no input: escape and button presses both return null.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
    public class PBStateMainMenu_Reset : PBStateMainMenu_Base
    {
        #region State Control

        /// <summary>
        /// Static, so it is shared by all instances and stays false once the first enable has run.
        /// </summary>
        static bool firstTime = true;
        public PBStateMainMenu_Reset() {}

        public const string NAME = "Menu Reset";
        public override string Name() { return NAME; }
        //-------------------------------------------------------------------------
        public override GBStartNextState DoEnable()
        {
			GBNativeActivityIndicator.HideActivityIndicator();

            // In this state we reset the BG to it's default state and turn off components for other pages.
            Controller.Background.FadeOut.SetActive(false);
            
            // Because the other pages are switched off here, each pass through this state starts
            // with only the background on, whichever page was showing before.
            Controller.Background.Activate();
            Controller.Options.Deactivate();
            Controller.Store.Deactivate();
            Controller.Games.Deactivate();
            Controller.Awards.Deactivate();
            
            // Kick off background cloud animation.
            StartCloudAnimations();

            // Apply audio settings.
            PBSaveData.Instance.SetAudioVolume();

            // Preload the games page art now.
            Controller.Games.Root.Preload();

			// Both paths return the main page's name; the first enable also clears firstTime.
			if (firstTime) {
				firstTime = false;
				return new GBStartNextState(PBStateMainMenu_MainPage.NAME);
			}

			return new GBStartNextState(PBStateMainMenu_MainPage.NAME);
        }
        //-------------------------------------------------------------------------
        private void StartCloudAnimations()
        {
            // One settings object is passed to all six cloud tweens, and each cloud's duration and
            // startOffset are then set through its tween's Settings.
            GBTweenData tweenData = new GBTweenData();
            tweenData.type = GBTweenType.Position;
            tweenData.mode = GBTweenMode.Loop;
            tweenData.direction = GBTweenDirection.To;
            tweenData.easeType = GBEaseType.Linear;
            // 300 is the default loop length, overridden to 330 for UpperCloudB and to 240 for the
            // four lower clouds.
            tweenData.duration = 300.0f;
            // Relative, so each Vector3 below is a distance from the cloud's current spot rather
            // than a target point.
            tweenData.relative = true;

            GBTween tweenTopLeft = new GBTween(Controller.Background.UpperCloudA, tweenData, new Vector3(580.0f, 0.0f, 0.0f));
            tweenTopLeft.Settings.startOffset = 0.3f;
            Controller.StartCoroutine(tweenTopLeft);

            GBTween tweenTopRight = new GBTween(Controller.Background.UpperCloudB, tweenData, new Vector3(525.0f, 0.0f, 0.0f));
            tweenTopRight.Settings.duration = 330.0f;
            tweenTopRight.Settings.startOffset = 0.7f;
            Controller.StartCoroutine(tweenTopRight);

            GBTween tween_LL_1 = new GBTween(Controller.Background.CloudLowerLeftA, tweenData, new Vector3(700.0f, 0.0f, 0.0f));
            tween_LL_1.Settings.startOffset = 0.0f;
            tween_LL_1.Settings.duration = 240.0f;
            Controller.StartCoroutine(tween_LL_1);

            GBTween tween_LL_2 = new GBTween(Controller.Background.CloudLowerLeftB, tweenData, new Vector3(700.0f, 0.0f, 0.0f));
            // The A and B clouds of each lower pair share path and duration but start at offsets
            // 0.0 and 0.5, so they are not in step.
            tween_LL_2.Settings.startOffset = 0.5f;
            tween_LL_2.Settings.duration = 240.0f;
            Controller.StartCoroutine(tween_LL_2);

            // Negative x sends the right-hand clouds the opposite way from the left-hand ones.
            GBTween tween_LR_1 = new GBTween(Controller.Background.CloudLowerRightA, tweenData, new Vector3(-700.0f, 0.0f, 0.0f));
            tween_LR_1.Settings.startOffset = 0.0f;
            tween_LR_1.Settings.duration = 240.0f;
            Controller.StartCoroutine(tween_LR_1);

            GBTween tween_LR_2 = new GBTween(Controller.Background.CloudLowerRightB, tweenData, new Vector3(-700.0f, 0.0f, 0.0f));
            tween_LR_2.Settings.startOffset = 0.5f;
            tween_LR_2.Settings.duration = 240.0f;
            Controller.StartCoroutine(tween_LR_2);
            
            // Play in animations - Do Last!
            GBCoroutineGroup group = new GBCoroutineGroup();
            // The two in tweens run together in one group started on the Controller.
            group.Add(GBTween.CreateFromSettings(Controller.Background.Pillars, IN_TWEEN_TAG));
            group.Add(GBTween.CreateFromSettings(Controller.Background.Leaves, IN_TWEEN_TAG));
            Controller.StartCoroutine(group);
        }
        #endregion

        #region Button Processing

        protected override string ProcessEscapeKey()
        {
            // Returning null ignores escape here.
            return null;
        }
        //-------------------------------------------------------------------------
        protected override string ProcessButtonPress(GBButton button)
        {
            return null;
        }

        #endregion
    }
}
