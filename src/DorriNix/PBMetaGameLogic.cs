/*
 * Holds one session's score, hearts and game-over state as a singleton, raising ScoreChanged and
 * HeartsChanged so listeners can refresh. Score is computed on each read as BaseScore plus
 * CoinPoints, and both grow through Add methods that scale the delta by a multiplier. ResetScore
 * or ResetMetaLogic must run before scoring, because int properties start at 0 and an unset
 * multiplier makes every Add call contribute nothing. DecreaseHearts ends the game at zero hearts,
 * and a miracle pill restores one heart and clears game over.
 */
using UnityEngine;
using Rentavel;
using System;

namespace DorriNix
{
// Current game meta-state container
[System.Serializable]
public class PBMetaGameLogic : GBSingletonMonoBehaviour<PBMetaGameLogic>, IGBAutoCreateSingleton
{
    /*
     * Constants
     */

    private const int MAX_HEARTS = 4;


    /*
     * Public properties
     */

    public EventHandler ScoreChanged;
    public EventHandler HeartsChanged;         // when the number of hearts changes
    public int ScoreMultiplier{get;set;}
    public int CoinMultiplier{get; set;}
    public int MiraclePillsUsedThisGame{get;set;}

    public int Score{
        get{ return BaseScore + CoinPoints; }
    }

    public int BaseScore
    {
        get;
        private set; // Function to Add
    }

    /// <summary>
    /// The delta is multiplied before it is added: with ScoreMultiplier 2, AddToBaseScore(5) adds
    /// 10.
    /// </summary>
    public void AddToBaseScore(int delta)
    {
        BaseScore += delta * ScoreMultiplier;
        UpdateScore();
    }

    /// <summary>
    /// Stores the value as given, with no multiplier applied.
    /// </summary>
    public void SetBaseScore(int value)
    {
        BaseScore = value;
        UpdateScore();
    }

    public int CoinPoints
    {
        get;
        private set; // Function to Add
    }

    /// <summary>
    /// With CoinMultiplier 3, a call with the default delta of 1 adds 3 points.
    /// </summary>
    public void AddToCoinPoints(int delta = 1)
    {
        CoinPoints += delta * CoinMultiplier;
        UpdateScore();
    }

    public int MissedCoins
    {
        get;
        set;
    }

    public int Hearts
    {
        get
        {
            return _Hearts;
        }
        // Every assignment raises HeartsChanged, even one that leaves the value unchanged.
        private set
        {
            _Hearts = value;
            if (HeartsChanged != null) {
                HeartsChanged(
                    this,
                    EventArgs.Empty);
            }
        }
    }
    private int _Hearts;

    public bool GameOver
    {
        get;
        private set;
    }

    public int GameStartCount
    {
        get;
        private set;
    }

    public bool AutoPauseEnabled {
    	get;
    	set;
    }

    public bool DidEndGameStats;
    
    /*
     * Methods
     */

    // reset at the start of a new level
    public void ResetMetaLogic(int startingNumberHearts)
    {
        // ResetScore raises ScoreChanged, and the Hearts assignment raises HeartsChanged.
        ResetScore();
        MissedCoins = 0;
        Hearts = startingNumberHearts;
        GameOver = false;
        DidEndGameStats = false;
        AutoPauseEnabled = false;
        MiraclePillsUsedThisGame = 0;
    }

    // reset at the start of a new level
    public void ResetScore()
    {
        ScoreMultiplier = 1;
        CoinMultiplier = 1;
        BaseScore = 0;
        CoinPoints = 0;
        UpdateScore();
    }

    void UpdateScore()
    {
        if (ScoreChanged != null) {
            ScoreChanged(
                this,
                EventArgs.Empty);
        }
    }

    // Used a Miracle Pill, set to 1 hp and reset game over
    public void AdministerMiraclePill()
    {
        // The Hearts assignment raises HeartsChanged before GameOver is cleared, so a listener
        // still sees GameOver as true at that moment.
        Hearts = 1;
        GameOver = false;
        MiraclePillsUsedThisGame++;

        // update save data
        PBSaveData.Instance.Globals.UseMiraclePill();
    }

    /*
     * Hearts
     */

    public void StartGame()
    {
        // The play is counted twice: in the current game's save data and in this object's session
        // counter.
        PBSaveData.Instance.GetCurrentGame().PlayCount.Value++;
        GameStartCount++;
    }

    public bool AtMaxHearts()
    {
        return Hearts >= MAX_HEARTS;
    }

    // return true if we actually gained a heart
    public bool AwardHearts(AudioClip sfx, int amount = 1)
    {
        // The cap is checked only before adding: from 3 hearts, AwardHearts(sfx, 2) gives 5. At 4
        // or more, nothing is added, no sound plays and false is returned.
        if (!AtMaxHearts())
        {
            Hearts += amount;
            if (sfx != null)
            {
                AudioSource.PlayClipAtPoint(
                    sfx,
                    transform.position);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    // Damage taken by the player
    public void DecreaseHearts(int amount = 1)
    {
        Hearts -= amount;
        // SetGameOver clamps the value to 0, so DecreaseHearts(3) from 1 heart ends at 0, not -2,
        // and HeartsChanged fires twice.
        if (Hearts <= 0)
        {
            SetGameOver();
        }
    }

    // Game over!
    void SetGameOver()
    {
        Hearts = 0;
        GameOver = true;
    }

    public string SingletonName()
    {
        return "_Meta_Logic";
    }
    
    public HideFlags SingletonHideFlags()
    {
        return HideFlags.None;
    }
    
    public bool DontDestroyOnLoad()
    {
        return false;
    }
}

} // namespace DorriNix
