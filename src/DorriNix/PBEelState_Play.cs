/*
 * Runs one round. On enable it turns on the enemy pools, touch input and the missed-click area,
 * then starts the PBEelRound handed over as Luggage. Each frame it checks for Buttercup's death or
 * game over, then for the round finishing, which loops back to Start_Wave. On a death it pauses
 * the round and idles the eels, may show the miracle dialog, and then either revives and resumes
 * or ends the game.
 */
using Rentavel;
using System.Collections;
using System;

namespace DorriNix
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
public class PBEelState_Play : PBEelState
{
    // FIELDS
    #region FIELDS
    
    public const string NAME = "Play";
    
    PBEelRound Round;
    
    #endregion
    //=======================================//

    // METHODS
    #region METHODS
    
    public PBEelState_Play(PBEelGameController controller) : base(controller)
    {
    }
    public override GBStartNextState DoEnable()
    {
        PBMetaGameLogic.Instance.AutoPauseEnabled = true;
        // The handler is removed before being added so that enabling this state again does not
        // subscribe it twice.
        PBMetaGameLogic.Instance.ScoreChanged -= ScoreUpdated;
        PBMetaGameLogic.Instance.ScoreChanged += ScoreUpdated;
        Controller.Grunts.gameObject.SetActive(true, GBActiveScopeFlags.Self | GBActiveScopeFlags.Ancestors, false);
        Controller.Children.gameObject.SetActive(true, GBActiveScopeFlags.Self | GBActiveScopeFlags.Ancestors, false);
        Controller.SuperSoldiers.gameObject.SetActive(true, GBActiveScopeFlags.Self | GBActiveScopeFlags.Ancestors, false);
        Controller.Boss.gameObject.SetActive(true, GBActiveScopeFlags.Self | GBActiveScopeFlags.Ancestors, false);
        
        Controller.TouchSplashes.EnableInput = true;
        
        Controller.TouchSplashes.gameObject.ForceSetActive(true, GBActiveScopeFlags.Self, false);
        
        Controller.MissedClick.SetActive(true);
        
        // Luggage must be a PBEelRound here, or the next line fails.
        Round = Luggage as PBEelRound;
        Round.Start();
        
        return null;
    }
    public override void DoDisable()
    {
        PBMetaGameLogic.Instance.AutoPauseEnabled = false;
        PBMetaGameLogic.Instance.ScoreChanged -= ScoreUpdated;
        
        Controller.TouchSplashes.EnableInput = false;
        
        Controller.MissedClick.SetActive(false);
        
        Round.Stop();
    }
    
    public void ScoreUpdated(object sender, EventArgs args)
    {
        PBEelGameLogic.Instance.CheckAwardFreeHeart(Controller.earnHeartClip);
    }
    
    public override IEnumerator DoAction()
    {
        while (true)
        {
            // A life lost without game over means hearts remain, and that case is handled here as
            // well.
            if (PBMetaGameLogic.Instance.GameOver || !Controller.Buttercup.Alive)
            {
                Round.Pause();
                yield return new UnityEngine.WaitForSeconds(.5f);
                Round.ProcessActiveSpawn(delegate(GBSpawn spawn)
                {
                    var eel = (spawn as PBEelEnemy);
                    eel.SetIdle();
                });

                yield return new GBWaitForSeconds(1);
                Controller.TouchSplashes.EnableInput = false;
                yield return new GBWaitForSeconds(1);
                
                // This is read before the dialog runs, because the dialog can clear GameOver. That
                // would revive Buttercup without the heart animation.
                bool willResurrectByHearts = !PBMetaGameLogic.Instance.GameOver;
                
                // Shown only when no hearts remain and the save data allows the dialog. Auto-pause
                // is turned off while the dialog is open.
                if (!willResurrectByHearts && PBSaveData.Instance.Globals.ShowMiraclePillDialog())
                {
                    PBMetaGameLogic.Instance.AutoPauseEnabled = false;
                    GBStateMachine MiracleMachine = new GBStateMachine(Machine);
                    MiracleMachine.AddState(new PBGameState_MiracleDialog(Controller));
                    MiracleMachine.Start("Miracle Dialog");
                    yield return MiracleMachine;
                }

                if (!PBMetaGameLogic.Instance.GameOver)
                {
                    if (willResurrectByHearts)
                    {
                        yield return Controller.Buttercup.ResurrectionAnim();
                    }
                    else
                    {
                        // Revived by the dialog: Buttercup's logic is reset instead of playing the
                        // heart revival, and auto-pause is turned back on.
                        PBMetaGameLogic.Instance.AutoPauseEnabled = true;
                        Controller.Buttercup.ResetLogic();
                    }
                    
                    Controller.TouchSplashes.EnableInput = true;
                    Round.Resume();
                    yield return GBYieldInstructions.ContinueImmediately;
                }
                else
                {
                    // The game is over, so the round reached is logged before this state disables
                    // itself and stops the machine. That also ends the nested machine New Game is
                    // waiting on.
                    GBAnalytics.Instance.TrackDesignEventWithArea(PBSaveData.Instance.Globals.GetGameAnalyticsName(), PBSaveData.Instance.Globals.GetGameAnalyticsName(),
                        "RoundReached", null, new float?(PBEelGameLogic.Instance.GetRoundNumber()));
                    DoDisable();
                    Machine.Stop();
                    yield return GBYieldInstructions.Stop;
                }
            }
            else if (Round.IsFinished)
            {
                // if the round is over because mr. eel and the boys didnt win, loop back around and do the round over again
                yield return new GBStartNextState("Start_Wave");
            }
            else
            {
                // Nothing has changed, so the check runs again on the next update.
                yield return GBYieldInstructions.ContinueUpdate;
            }
        }
    }
    public override string Name()
    {
        return NAME;
    }

    #endregion
    }
}
