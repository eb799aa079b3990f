/*
 * Drives the options page state. On enable it shows the page with the about dialog hidden, builds
 * its tweens once, registers nine buttons and sets the four toggle buttons from saved settings.
 * Toggle presses write the new value into PBSaveData.Instance.Globals and save at once; the music
 * and sound toggles also set GBAudioManager volumes. Back and escape return to the main page,
 * About moves to the "About Dialog" state, and restore runs an asynchronous request whose callback
 * reports the outcome in a native alert.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
    public class PBStateMainMenu_OptionsPage : PBStateMainMenu_Base
    {
        #region State Control

        public PBStateMainMenu_OptionsPage() {}
        
        public const string NAME = "Options Page";
        public override string Name() { return NAME; }
        //-------------------------------------------------------------------------
        protected override void DoPreloadArt()
        {
            // Preloads this page's art under Options.Root.
            Controller.Options.Root.Preload();
        }
        //-------------------------------------------------------------------------
        public override GBStartNextState DoEnable()
        {
            base.DoEnable();

            Controller.Options.Activate();
            // Reset on every enable so the page never opens with the about dialog still showing
            // from an earlier visit.
            Controller.Options.AboutDialog.SetActive(false);

            // New fade in tween.
            if (TweenCache.Contains(IN_TWEEN_TAG) == false)
            {
                // Take tweens out of animationController and place them here.
                TweenCache.Add(IN_TWEEN_TAG, new GBCoroutine[]
                {
                    GBTween.CreateFromObject(Controller.Options.BackBtn.gameObject, IN_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Options.Title, IN_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Options.MiddleBtnsGroup, IN_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Options.BottomBtnsGroup, IN_TWEEN_TAG),
                });

                // Do it again for out...  Not efficient but works.
                TweenCache.Add(OUT_TWEEN_TAG, new GBCoroutine[]
                {
                    GBTween.CreateFromObject(Controller.Options.BackBtn.gameObject, OUT_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Options.Title, OUT_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Options.MiddleBtnsGroup, OUT_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Options.BottomBtnsGroup, OUT_TWEEN_TAG),
                });
            }

            RegisterButton(Controller.Options.BackBtn);
            RegisterButton(Controller.Options.MusicBtn);
            RegisterButton(Controller.Options.SoundsBtn);
            RegisterButton(Controller.Options.MiraclePillsBtn);
            RegisterButton(Controller.Options.HelpBtn);
            RegisterButton(Controller.Options.TweasureBtn);
            RegisterButton(Controller.Options.MoreGamesBtn);
            RegisterButton(Controller.Options.AboutBtn);
            RegisterButton(Controller.Options.RestoreBtn);

            // Init UI according to current settings.
            Controller.Options.MusicBtn.SetVisualsImmediately(BoolToState(PBSaveData.Instance.Globals.PlayMusic));
            Controller.Options.SoundsBtn.SetVisualsImmediately(BoolToState(PBSaveData.Instance.Globals.PlaySFX));
            Controller.Options.MiraclePillsBtn.SetVisualsImmediately(BoolToState(PBSaveData.Instance.Globals.ShowMiraclePill));
            Controller.Options.HelpBtn.SetVisualsImmediately(BoolToState(PBSaveData.Instance.Globals.ShowInstructions));

            return null;
        }
        //-------------------------------------------------------------------------
        public override void DoDisable()
        {
            base.DoDisable();

            Controller.Options.Deactivate();
        }
        //-------------------------------------------------------------------------
        private GBButton.ButtonState BoolToState(bool enabled)
        {
            // True gives Down and false gives Up, so Down is the "on" look for music, sound, pills
            // and help, matching how ProcessButtonPress reads IsDown.
            return (enabled) ? GBButton.ButtonState.Down : GBButton.ButtonState.Up;
        }

        #endregion

        #region Button Processing

        protected override string ProcessEscapeKey()
        {
            // Escape acts like BackBtn.
            return PBStateMainMenu_MainPage.NAME;
        }
        //-------------------------------------------------------------------------
        protected override string ProcessButtonPress(GBButton button)
        {
            if (button == Controller.Options.BackBtn)
            {
                return PBStateMainMenu_MainPage.NAME;
            }
            else if (button == Controller.Options.MusicBtn)
            {
                // Trace: a press that leaves the button down gives IsDown true and turnOn false,
                // so PlayMusic is saved true and MusicVolume is 1. A press that leaves it up saves
                // false and sets volume 0. The saved value always equals IsDown.
                bool turnOn = !button.IsDown();                             // Opposite of down is on.
                PBSaveData.Instance.Globals.PlayMusic.Value = !turnOn;      // Salvage stored logic reversal.
                // Save runs on every toggle, so the choice persists without leaving the page.
                PBSaveData.Instance.Save();

                GBAudioManager.Instance.MusicVolume = (turnOn) ? 0.0f : 1.0f;   // The opposite scheme again.
            }
            else if (button == Controller.Options.SoundsBtn)
            {
                // Same scheme as music: the saved PlaySFX equals IsDown, and SfxVolume is 1 when
                // the button is down and 0 when it is up.
                bool turnOn = !button.IsDown();                             // Opposite of down is on.
                PBSaveData.Instance.Globals.PlaySFX.Value = !turnOn;        // Salvage stored logic reversal.
                PBSaveData.Instance.Save();

                GBAudioManager.Instance.SfxVolume = (turnOn) ? 0.0f : 1.0f;   // The opposite scheme again.
            }
            else if (button == Controller.Options.MiraclePillsBtn)
            {
                // Stored directly from IsDown, with no audio side effect.
                PBSaveData.Instance.Globals.ShowMiraclePill.Value = button.IsDown();
                PBSaveData.Instance.Save();
            }
            else if (button == Controller.Options.TweasureBtn)
            {
                Application.OpenURL("http://www.fanshop.example");
            }
            else if (button == Controller.Options.MoreGamesBtn)
            {
                // The link comes from PBMainMenuController.MoreGamesURL rather than a literal.
                Application.OpenURL(PBMainMenuController.MoreGamesURL());
            }
            else if (button == Controller.Options.HelpBtn)
            {
                // Down means help is on; turning it off plays TurnHelpOffDialog before the save.
                bool turnOn = button.IsDown();
                PBSaveData.Instance.Globals.ShowInstructions.Value = turnOn;
                if (turnOn == false)
                {
                    Controller.Options.TurnHelpOffDialog.Play();
                }
                PBSaveData.Instance.Save();
            }
            else if (button == Controller.Options.AboutBtn)
            {
                // The only press besides Back that changes state.
                return "About Dialog";
            }
            else if (button == Controller.Options.RestoreBtn)
            {
                // The request is asynchronous: this method returns null at once, and the callback
                // shows one of three alerts when the result arrives.
                GBInAppPurchase.Instance.RestorePurchases(PBInAppPurchases.ALL_PRODUCTS, delegate(System.Collections.Generic.List<GBRestoredProduct> products, GBInAppPurchaseError e)
                {
                    // An error takes priority, and products is not examined in that case.
                    if (e != null)
                    {
                        GB.LogException(e);
                        GBNativeAlertDialog.ShowAlert("Restore Failed", "Purchases could not be restored.  Please check that your device is online and you are logged in with an Apple ID, or try again later.", "OK");
                    }
                    else if (products.Count > 0 || IsAmazon())
                    {
                        // Restored products are applied before the success alert is shown.
                        PBInAppPurchases.RestorePurchases(products);
                        GBNativeAlertDialog.ShowAlert("Restore Purchases", "Restore purchases for your account was successful!", "OK");
                    }
                    else
                    {
                        // Reached only when there is no error and the restored list is empty.
                        GBNativeAlertDialog.ShowAlert("Restore Purchases", "Your account had no purchases to restore.", "OK");
                    }
                });
            }

            // Toggles, links and restore all keep the page up.
            return null;
        }

        private bool IsAmazon()
        {
			return false;
        }

        #endregion
    }
}
