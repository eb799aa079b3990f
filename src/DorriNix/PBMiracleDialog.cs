/*
 * Runs a timed dialog that offers a miracle pill to keep playing. It raises MiracleDialogClose
 * when the meter runs out, when the dialog is clicked, or when a pill is used. Activate refreshes
 * the pill count, hooks the use button and starts a linear tween that shrinks the meter over
 * timerSeconds, beginning after animateOnDuration. Pressing the button with pills in stock uses
 * one at once. With none in stock it pauses the meter and starts a purchase, which either uses the
 * bought pill or resumes the countdown. Deactivate unhooks the button and stops the tween.
 */
using System;
using UnityEngine;
using TMPro;
using Rentavel;

namespace DorriNix
{
public class PBMiracleDialog : PBMiniDialog
{
    public GameObject meter;
    public GBButton usePillButton;
    public TextMeshPro pillCount;

    // delay before automatically initiating close and backing
    // out of dialog
    public float timerSeconds = 5f;

    public EventHandler MiracleDialogClose = null;

    private bool first = true;
    private GBTween meterFillTween;
    private Vector3 meterStartScale;

    protected override void Activate(IGBCoroutineController controller)
    {
        UpdatePillCountText();
        usePillButton.Triggered += UseMiraclePillButtonPressed;
        // Start the meter timer
        if (first)
        {
            // The starting scale is captured on the first activation only, so later activations
            // reset the meter to full size rather than to a shrunken one.
            first = false;
            meterStartScale = meter.transform.localScale;
        }

        // Set the meter back to full
        meter.transform.localScale = meterStartScale;

        // Tween it down
        meterFillTween = new GBTween(meter);
        meterFillTween.Settings.direction = GBTweenDirection.From;
        meterFillTween.Settings.type = GBTweenType.Scale;
        meterFillTween.Settings.easeType = GBEaseType.Linear;
        // The target is the meter's own scale with x set to zero, so only the width changes while
        // y and z stay as they are.
        meterFillTween.Settings.targetValue = meter.transform.localScale;
        meterFillTween.Settings.targetValue.x = 0.0f;
        meterFillTween.Settings.duration = timerSeconds;
        meterFillTween.Settings.startDelay = animateOnDuration;
        meterFillTween.Stopped += TweenStopped;
        controller.StartCoroutine(meterFillTween);

        // make sure the use pill button is enabled on Amazon
        EnableButtonIfAmazon(usePillButton);
    }

    public override void ReceiveMouseUpAsButton(GameObject sender)
    {
        SendCloseEvent();
    }

    private void TweenStopped(object sender, EventArgs args)
    {
        SendCloseEvent();
    }

    private void SendCloseEvent()
    {
        EventHandler h = MiracleDialogClose;
        if (h != null)
        {
            h(this, System.EventArgs.Empty);
        }
    }

    public void UseMiraclePillButtonPressed(object sender, EventArgs args)
    {
        // Unhooks from the button that raised the event rather than from the field, then raises
        // the close event.
        Action CloseDialog = () =>
            {
                ((GBButton)sender).Triggered -= UseMiraclePillButtonPressed;
                SendCloseEvent();
                return;
            };

        // With no pills left, the meter is paused so that the timeout cannot close the dialog
        // while the purchase is in progress.
        if (PBSaveData.Instance.Globals.GetMiraclePillCount() <= 0)
        {
            DisableButtonIfAmazon((GBButton)sender);
            meterFillTween.Pause();
            GBInAppPurchase.Instance.BuyProduct(
                PBInAppPurchases.MIRACLE_PILLS_SMALL,
                true,
                (GBInAppPurchaseError e) =>
                {
                    EnableButtonIfAmazon((GBButton)sender);
                    if (e == null)
                    {
                        // A successful purchase grants one small pill pack and then uses a pill
                        // from it at once.
                        PBInAppPurchases.ApplyPurchase(PBInAppPurchases.MIRACLE_PILLS_SMALL, 1);
                        SwallowMiraclePill();
                        CloseDialog();
                    }
                    else
                    {
                        // On failure the error dialog is shown, and the meter resumes from where
                        // it paused, so the timeout can still close the dialog.
                        PBInAppPurchases.TryShowPurchaseErrorDialog(e);
                        meterFillTween.Resume();
                    }
                }
            );
        }
        else
        {
            SwallowMiraclePill();
            CloseDialog();
        }
    }

    private void SwallowMiraclePill()
    {
        GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AdministerMiraclePill();
        UpdatePillCountText();
    }

    private void UpdatePillCountText()
    {
        // Concatenating with string.Empty turns the integer count into text.
        pillCount.text = string.Empty + PBSaveData.Instance.Globals.GetMiraclePillCount();
    }

    protected override void Deactivate()
    {
        usePillButton.Triggered -= UseMiraclePillButtonPressed;
        meterFillTween.Stop();
    }

    // Disable IAP purchases if we don't have that option (Amazon)
    private void DisableButtonIfAmazon(GBButton button)
    {
        if (IsAmazon())
        {
            button.Disabled = true;
        }
    }
    private void EnableButtonIfAmazon(GBButton button)
    {
        if (IsAmazon())
        {
            button.Disabled = false;
        }
    }
    private bool IsAmazon()
    {
        return false;
    }
}

} // namespace DorriNix
