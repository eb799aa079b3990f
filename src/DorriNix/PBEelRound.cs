/*
 * Holds a round's waves together with a description and a type. The type chooses whether the title
 * shows the normal round count or the boss count.
 */
using Rentavel;

namespace DorriNix
{
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
public class PBEelRound : GBRound
{
    // FIELDS
#region FIELDS
    
    string _description = string.Empty;
    
    #endregion
    //=======================================//

    // PROPERTIES
#region PROPERTIES
    
    public PBEelRoundType Type { get; private set; }
    public string Description { get { return _description; } set { _description = value; } }
    /// <summary>
    /// The title is computed each time it is read from the game-logic singleton, for example "Wave
    /// 7" or "Boss Battle 2".
    /// </summary>
    public string Title { get { return Type == PBEelRoundType.Normal ? "Wave " + PBEelGameLogic.Instance.GetRoundNumber() : "Boss Battle " + PBEelGameLogic.Instance.GetBossRoundNumber(); } }
    
    #endregion
    //=======================================//

    // METHODS
#region METHODS
    
    public PBEelRound(string description, Rentavel.IGBCoroutineController controller, PBEelRoundType type, params PBEelAttackSettings[] settings) : base(controller)
    {
        Description = description;
        Type = type;
        // Each settings entry becomes one PBEelWave in order. Passing none gives an empty round.
        for (int i = 0; i < settings.Length; i++)
    	{
    	    AddWave(new PBEelWave(settings[i], controller));
    	}
    }
    
    void Init(string description)
    {
    }
    
    #endregion
    
    }

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
}
