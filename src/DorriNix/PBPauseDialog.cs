/*
 * Pause dialog whose buttons carry no logic of their own. The caller passes resume and menu
 * handlers to EnableButtons and must pass the same delegates to DisableButtons to detach them.
 * Activate and Deactivate do nothing.
 */
using UnityEngine;
using System;

namespace DorriNix
{
// controller for UI dialog that handles pausing gameplay
public class PBPauseDialog : PBMiniDialog 
{
    public Rentavel.GBButton menuButton;
    public Rentavel.GBButton resumeButton;
    
    public void EnableButtons(EventHandler resumeHandler, System.EventHandler menuHandler)
    {
        resumeButton.Triggered += resumeHandler;
        menuButton.Triggered += menuHandler;
    }

    public void DisableButtons(EventHandler resumeHandler, EventHandler menuHandler)
    {
        resumeButton.Triggered -= resumeHandler;
        menuButton.Triggered -= menuHandler;
    }

    protected override void Activate(Rentavel.IGBCoroutineController controller)
    {
    }

    protected override void Deactivate()
    {
    }
}

} // namespace DorriNix
