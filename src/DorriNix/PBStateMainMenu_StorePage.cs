/*
 * Drives the store page state. On enable it counts a visit toward Achievement05, shows the store
 * and the background FadeOut layer, builds in and out tweens once, restarts the looping
 * MiraclePillLines tween and registers five buttons. Each purchase button starts an asynchronous
 * BuyProduct call and stays on the page; its callback applies the product on success or shows an
 * error dialog. Back and escape both lead to the "Fade In" state, and DoDisable stops the lines
 * tween that DoEnable started.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
    public class PBStateMainMenu_StorePage : PBStateMainMenu_Base
    {
        #region State Control

        public PBStateMainMenu_StorePage() {}

        public const string NAME = "Store Page";
        public override string Name() { return NAME; }

        /// <summary>
        /// Held from DoEnable to DoDisable so the tween started on enable can be stopped; a new one
        /// replaces it on each visit.
        /// </summary>
        private GBCoroutine MiraclePillLinesAnim;
        //-------------------------------------------------------------------------
        protected override void DoPreloadArt()
        {
            Controller.Store.Root.Preload();
        }
        //-------------------------------------------------------------------------
        public override GBStartNextState DoEnable()
        {
            base.DoEnable();

            // Runs on every enable, so each visit adds 1 to this achievement's progress.
            PBAchievements.Instance.Meta_Achievements.Achievement05.Update(1);
            
            Controller.Store.Activate();
            // The Reset state turns this layer off. The store turns it back on, and the in list
            // below animates it.
            Controller.Background.FadeOut.SetActive(true);
            
            // New fade in tween.
            if (TweenCache.Contains(IN_TWEEN_TAG) == false)
            {
                // Take tweens out of animationController and place them here.
                TweenCache.Add(IN_TWEEN_TAG, new GBCoroutine[]
                {
                    GBTween.CreateFromObject(Controller.Background.FadeOut, IN_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Store.BackBtn.gameObject, IN_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Store.Title, IN_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Store.StoreButtonsGroup, IN_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Store.Max.gameObject, IN_TWEEN_TAG),
                });
                
                // Do it again for out...  Not efficient but works.
                TweenCache.Add(OUT_TWEEN_TAG, new GBCoroutine[]
                {
                    GBTween.CreateFromObject(Controller.Store.BackBtn.gameObject, OUT_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Store.Title, OUT_TWEEN_TAG),
                    GBTween.CreateFromObject(Controller.Store.StoreButtonsGroup, OUT_TWEEN_TAG),
                });
                
                // Do this here since the BG element is only present on this state.
                GBTween bg = TweenCache.Add(OUT_TWEEN_TAG, GBTween.CreateFromObject(Controller.Background.FadeOut, OUT_TWEEN_TAG)) as GBTween;
                // Added as a single tween after the list so it alone can be delayed by 1.0, while
                // the back button, title and store buttons start at once.
                bg.Settings.startDelay = 1.0f;
            }

            // Need to save this so we can stop it on state disable.
            MiraclePillLinesAnim = GBTween.CreateFromObject(Controller.Store.MiraclePillLines, IN_TWEEN_TAG);
            // Started on this state's own StartCoroutine, not the Controller's as the clouds are.
            StartCoroutine(MiraclePillLinesAnim);

            RegisterButton(Controller.Store.BackBtn);
            RegisterButton(Controller.Store.MiraclePillBtn);
            RegisterButton(Controller.Store.UnlockGamesBtn);
            RegisterButton(Controller.Store.UnlockAwardsBtn);
            // Max is the character, and a press on it is matched below for a hidden award.
            RegisterButton(Controller.Store.Max);

            // These calls change a button only when IsAmazon returns true, re-enabling buttons
            // that a purchase left disabled.
            EnableButtonIfAmazon(Controller.Store.MiraclePillBtn);
            EnableButtonIfAmazon(Controller.Store.UnlockGamesBtn);
            EnableButtonIfAmazon(Controller.Store.UnlockAwardsBtn);

            return null;
        }
        //-------------------------------------------------------------------------
        public override void DoDisable()
        {
            base.DoDisable();

            Controller.Store.Deactivate();

            MiraclePillLinesAnim.Stop();
        }
        //-------------------------------------------------------------------------
        protected override string ProcessEscapeKey()
        {
            // Escape behaves like BackBtn.
            return "Fade In";
        }

        #endregion

        #region Button Processing

        private bool IsAmazon()
        {
			return false;
        }
        //-------------------------------------------------------------------------
        private void DisableButtonIfAmazon(GBButton button)
        {
            if (IsAmazon())
            {
                button.Disabled = true;
            }
        }
        //-------------------------------------------------------------------------
        private void EnableButtonIfAmazon(GBButton button)
        {
            if (IsAmazon())
            {
                button.Disabled = false;
            }
        }
        //-------------------------------------------------------------------------
        protected override string ProcessButtonPress(GBButton button)
        {
            if (button == Controller.Store.BackBtn)
            {
                return "Fade In";
            }
            else if (button == Controller.Store.MiraclePillBtn)
            {
                // Disabled before BuyProduct and re-enabled first thing in the callback, whatever
                // the outcome. When IsAmazon is true, this stops a second tap from starting a
                // second purchase of the same product.
                DisableButtonIfAmazon(button);
                GBInAppPurchase.Instance.BuyProduct(PBInAppPurchases.MIRACLE_PILLS_SMALL, true, 
                    delegate(GBInAppPurchaseError e)
                    {
                        EnableButtonIfAmazon(button);
                        if (e == null)
                        {
                            // Applies a quantity of 1 of the product, only after a null error.
                            PBInAppPurchases.ApplyPurchase(PBInAppPurchases.MIRACLE_PILLS_SMALL, 1);
                        }
                        else
                        {
                            // The error object is handed to TryShowPurchaseErrorDialog, and
                            // nothing is applied.
                            PBInAppPurchases.TryShowPurchaseErrorDialog(e);
                        }
                    });
            }
            else if (button == Controller.Store.UnlockGamesBtn)
            {
                // Same disable, buy and re-enable pattern as the pill button, for
                // UNLOCK_ALL_GAMES.
                DisableButtonIfAmazon(button);
                GBInAppPurchase.Instance.BuyProduct(PBInAppPurchases.UNLOCK_ALL_GAMES, true,
                    delegate (GBInAppPurchaseError e)
                    {
                        EnableButtonIfAmazon(button);
                        if (e == null)
                        {
                            PBInAppPurchases.ApplyPurchase(PBInAppPurchases.UNLOCK_ALL_GAMES, 1);
                        }
                        else
                        {
                            PBInAppPurchases.TryShowPurchaseErrorDialog(e);
                        }
                    });
            }
            else if (button == Controller.Store.UnlockAwardsBtn)
            {
                // Same pattern again, for UNLOCK_AWARDS.
                DisableButtonIfAmazon(button);
                GBInAppPurchase.Instance.BuyProduct(PBInAppPurchases.UNLOCK_AWARDS, true,
                    delegate (GBInAppPurchaseError e)
                    {
                        EnableButtonIfAmazon(button);
                        if (e == null)
                        {
                            PBInAppPurchases.ApplyPurchase(PBInAppPurchases.UNLOCK_AWARDS, 1);
                        }
                        else
                        {
                            PBInAppPurchases.TryShowPurchaseErrorDialog(e);
                        }
                    });
            }
            else if (button == Controller.Store.Max)
            {
                // Hidden award for tapping the character.
                PBAchievements.Instance.Meta_Achievements.Achievement02.Update(1);
            }
            // Purchases finish later in their callbacks, so every press except Back keeps the page
            // up.
            return null;
        }

        #endregion
    }
}
