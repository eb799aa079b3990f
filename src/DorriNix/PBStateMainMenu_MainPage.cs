/*
 * Drives the main menu page as one state of the menu state machine. On enable it shows the page,
 * builds its in and out tweens once, registers five buttons and fills the new-game and new-award
 * badges from save data and achievements. After the in animation it may open the rate prompt,
 * which pauses the machine and sets Time.timeScale to zero until one of the prompt's two buttons
 * closes it. Button presses map to the name of the next state, and null means stay on this page.
 */
using UnityEngine;
using System.Collections;

using Rentavel;

namespace DorriNix
{
    public class PBStateMainMenu_MainPage : PBStateMainMenu_Base
    {
        #region State Control

        public PBStateMainMenu_MainPage() {}

        public const string NAME = "Menu Main Page";
        public override string Name() { return NAME; }
        //-------------------------------------------------------------------------
        public override GBStartNextState DoEnable()
        {
            base.DoEnable();
            
            Controller.Main.Activate();

            // New fade in tween.
            if (TweenCache.Contains(IN_TWEEN_TAG) == false)
            {
                // Take tweens out of animationController and place them here.
                TweenCache = new GBTweenCache();
                // A fresh cache replaces whatever was held before both lists are added. Each tag
                // gets one tween per element, in the same order for in and out, so an element
                // added to the page needs an entry in both lists to animate both ways.
                TweenCache.Add(IN_TWEEN_TAG, new GBCoroutine[]
                {
                    GBTween.CreateFromSettings(Controller.Main.Logo, IN_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.PlayBtn.gameObject, IN_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.AwardsBtn.gameObject, IN_TWEEN_TAG),
                    GBTween.CreateFromGroup(Controller.Main.BottomBtnsGroup, IN_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.NewGameNotificationGroup, IN_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.NewAwardNotificationGroup, IN_TWEEN_TAG),
                });

                // Do it again for out...  Not efficient but works.
                TweenCache.Add(OUT_TWEEN_TAG, new GBCoroutine[]
                {
                    GBTween.CreateFromSettings(Controller.Main.Logo, OUT_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.PlayBtn.gameObject, OUT_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.AwardsBtn.gameObject, OUT_TWEEN_TAG),
                    GBTween.CreateFromGroup(Controller.Main.BottomBtnsGroup, OUT_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.NewGameNotificationGroup, OUT_TWEEN_TAG),
                    GBTween.CreateFromSettings(Controller.Main.NewAwardNotificationGroup, OUT_TWEEN_TAG),
                });
            }

            // Each button matched in ProcessButtonPress is registered here, so adding a button
            // takes both a RegisterButton call and a branch there.
            RegisterButton(Controller.Main.PlayBtn);
            RegisterButton(Controller.Main.AwardsBtn);
            RegisterButton(Controller.Main.SettingsBtn);
            RegisterButton(Controller.Main.ShopBtn);
            RegisterButton(Controller.Main.MovieBtn);

            // The badge group is shown only for a positive count. With 3 new games it is shown and
            // the ordinal reads "3"; with 0 it is hidden while the text still becomes "0".
            int gameCt = PBSaveData.Instance.NewGameCount();
            Controller.Main.NewGameNotificationGroup.SetActive(gameCt > 0, GBActiveScopeFlags.Nested);
            Controller.Main.NewGameOrdinal.text = "" + gameCt;

            // Kept in its own method so RateMeOKButtonPressed can refresh the award badge after
            // the rate prompt hands out an award.
            SetAwardNewCountIndicator();

            // Returns no GBStartNextState, unlike the reset state, which names this page as its
            // next state.
            return null;
        }
        //-------------------------------------------------------------------------
        public override void DoDisable()
        {
            base.DoDisable();
            // Hides the page objects that DoEnable activated.
            Controller.Main.Deactivate();
        }
        //-------------------------------------------------------------------------
        protected override void AnimateInComplete()
        {
            // The flag is set before the dialog opens, so the prompt appears at most once even if
            // the app closes while it is up. While another modal pauses the machine, it waits for
            // a later visit.
            if (PBSaveData.Instance.ShouldShowRateDialog() && !Machine.Paused())
            {
                PBSaveData.Instance.SetShowedRateDialog();
                ShowRateDialog();
            }
        }
        //-------------------------------------------------------------------------
        private void SetAwardNewCountIndicator()
        {
            int awardCt = PBAchievements.Instance.NewCount();
            Controller.Main.NewAwardNotificationGroup.SetActive(awardCt > 0, GBActiveScopeFlags.Nested);
            Controller.Main.NewAwardOrdinal.text = "" + awardCt;
        }
        //-------------------------------------------------------------------------
        private void ShowRateDialog()
        {
			// Only one modal at a time: if the machine is already paused, the prompt is skipped.
			if (!Machine.Paused())
			{
				// Pause marks the machine busy, which is what the Paused checks in
				// AnimateInComplete, here and in CloseRateDialog test. A timeScale of 0 also halts
				// time-scaled motion behind the dialog.
				Machine.Pause();
				Time.timeScale = 0.0f;
                
                // Activated with the All scope before AnimateOn, so the whole dialog hierarchy is
                // on when its animation starts.
                Controller.Main.RateDialog.gameObject.SetActive(true, GBActiveScopeFlags.All);
				Controller.Main.RateDialog.AnimateOn(Controller);
				// Hands over the two handlers; CloseRateDialog passes the same pair to
				// DisableButtons.
				Controller.Main.RateDialog.EnableButtons(RateMeOKButtonPressed, RateMeNeverButtonPressed);
			}
        }
        //-------------------------------------------------------------------------
		public void RateMeOKButtonPressed(object sender, System.EventArgs args)
		{
			// Closing first resumes the machine and restores timeScale before the review link and
			// award are handled.
			CloseRateDialog(Machine);
            PBStateMainMenu_AwardsPage.OpenReviewURLAndGiveAward();
            // Runs after the award is given, so the badge count includes it.
            SetAwardNewCountIndicator();
		}
        //-------------------------------------------------------------------------
		public void RateMeNeverButtonPressed(object sender, System.EventArgs args)
		{
			// Only closes the prompt and hands out nothing.
			CloseRateDialog(Machine);
		}
        //-------------------------------------------------------------------------
		public void CloseRateDialog(GBStateMachine machine)
		{
			// The Paused check makes a second call a no-op once the dialog has closed, so a double
			// tap does not resume twice.
			if (machine.Paused())
			{
				machine.Resume();
				// Restores normal speed as 1.0, not whatever value was set before the prompt
				// opened.
				Time.timeScale = 1.0f;
                
                Controller.Main.RateDialog.AnimateOff(Controller);
                Controller.Main.RateDialog.DisableButtons(RateMeOKButtonPressed, RateMeNeverButtonPressed);
			}
		}

        #endregion

        #region GBState Overrides

        /// <summary>
        /// Defers entirely to the base coroutine.
        /// </summary>
        public override System.Collections.IEnumerator DoAction()
        {
            return base.DoAction();
        }

        #endregion

        #region Button Processing

        protected override string ProcessEscapeKey()
        {
            // Escape on the main page exits the application, and the null return asks for no state
            // change.
            Application.Quit();
            return null;
        }
        //-------------------------------------------------------------------------
        protected override string ProcessButtonPress(GBButton button)
        {
            // Stays null for MovieBtn and for unmatched buttons, so those leave the page up.
            string nextState = null;

            if (button == Controller.Main.PlayBtn)
            {
                // Game Select and Awards are named by string literals, while Options uses its NAME
                // constant; these literals must match the target states' names exactly.
                nextState = "Game Select Page";
            }
            else if (button == Controller.Main.AwardsBtn)
            {
                nextState = "Awards Page";
            }
            else if (button == Controller.Main.SettingsBtn)
            {
                nextState = PBStateMainMenu_OptionsPage.NAME;
            }
            else if (button == Controller.Main.ShopBtn)
            {
                // The shop button goes through the "Fade Out" state rather than straight to a
                // page.
                nextState = "Fade Out";
            }
            else if (button == Controller.Main.MovieBtn)
            {
                // Opens an external link and stays on this page.
                Application.OpenURL("http://redirects.studio.example/bluray.html");
            }

            return nextState;
        }

        #endregion
    }
}
