/*
 * Starts a run by resetting the meta logic to the starting hearts, the eel counters and Buttercup,
 * and by counting one more play. It then runs a nested machine that switches between starting a
 * wave and playing it. When that machine ends, control moves to "Game_Over".
 */
using Rentavel;
using System.Collections;

namespace DorriNix
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
public class PBEelState_NewGame : PBEelState
{
    // FIELDS
    #region FIELDS

    public const string NAME = "New Game";
    GBStateMachine GameMachine;
    
    #endregion
    //=======================================//

    // METHODS
    #region METHODS
    
    public PBEelState_NewGame(PBEelGameController controller) : base(controller)
    {
    }
    public override GBStartNextState DoEnable()
    {
        PBMetaGameLogic.Instance.ResetMetaLogic(PBEelGameLogic.STARTING_HEARTS);
        PBEelGameLogic.Instance.InitializeEelLogic();
        
        Controller.Buttercup.ResetLogic();
        
        PBSaveData.Instance.GetCurrentGame().PlayCount.Value++;
        
        // Start_Wave and Play pass control back and forth inside this machine. The outer state
        // stays on New Game until the machine stops.
        GameMachine = new GBStateMachine(Machine);
        GameMachine.AddState(new PBEelState_StartWave(Controller));
        GameMachine.AddState(new PBEelState_Play(Controller));
        GameMachine.Start("Start_Wave");
        return null;
    }
    public override void DoDisable()
    {
        
    }
    public override void DoPause()
    {
        GameMachine.Stop();
    }
    public override IEnumerator DoAction()
    {
        // Waits here until the nested machine stops, which happens when Play ends the game.
        yield return GameMachine;
        yield return new GBStartNextState("Game_Over");
    }
    public override string Name()
    {
        return NAME;
    }
    
    #endregion
    }
}
