/*
 * Keeps one run's progress in a scene singleton: a round counter split into normal and boss
 * rounds, a missed-click tally spent on launching baby eels, the score for the next free heart
 * with a one-time tip before it, and an index into dialogue clips. InitializeEelLogic must run
 * first because it sets the thresholds and MissedClicksPerEel. StartNextRound then advances the
 * counters once per round, and score changes reach CheckAwardFreeHeart.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEelGameLogic : Rentavel.GBSingletonMonoBehaviour<PBEelGameLogic>
    {
        public enum EnemyType
        {
            Grunt,
            Child,
            Boss
        }
        
    ///////
    #region Level Settings
    ///////
        
    public const int STARTING_HEARTS = 1;
    public const int FIRST_EPIC_ROUND_NUMBER = 26;
    private const int FREE_HEARTS_POINTS = 200;
    private const int FREE_HEART_TIP_ADJUSTMENT = 50; // amount of points from the next free heart that tip should be displayed
    private const int FREE_HEARTS_FULL_BONUS = 50; // if score+heart gain event < this # + free heart item value, all of the leftover is just a bonus
    private int NormalRoundsPlayed;
    private int BossRoundNumber;
    
    // Miss click penalty
    private int MissedClicks;
    public int MissedClicksPerEel { get; set; }
    public float ResetMissedClicksTime;
    public float LastMissedClickTime;
    public int BashedEelCount;
    public int BashedBossesCount;
    
    // free hearts
    private int NextFreeHeart;
    private int NextFreeHeartTip;
    private bool ShowedFreeHeartTip;
    
    // dialog
    private int NextDialogIdx;
    /// <summary>
    /// Dialogue clips play in order, one for each listed round, so round 2 plays clip 0 and round 4
    /// plays clip 1.
    /// </summary>
    private int[] PlayDialogRoundNumbers = new int[] { 2, 4, 6, 7, 8, 13, 14 };

    // Debug
    public bool DebugWaves;

    public void InitializeEelLogic()
    {
        NormalRoundsPlayed = 0;
        BossRoundNumber = 0;
        MissedClicks = 0;
        MissedClicksPerEel = 3;
        ResetMissedClicksTime = 3;
        BashedEelCount = 0;
        BashedBossesCount = 0;
        NextFreeHeart = FREE_HEARTS_POINTS;
        NextFreeHeartTip = NextFreeHeart - FREE_HEART_TIP_ADJUSTMENT;
        ShowedFreeHeartTip = false;
        NextDialogIdx = 0;
    }
          
    #endregion
    
    ///////
    #region Public

    private void TryPlayMovieDialog(PBEelGameController controller)
    {
        // The index moves only when a clip plays, so playback ends once the controller's clip
        // array runs out.
        if (PlayDialogRoundNumbers.Contains(GetRoundNumber()) && NextDialogIdx < controller.MovieDialog.Length)
        {
            AudioSource.PlayClipAtPoint(controller.MovieDialog[NextDialogIdx++], Vector3.zero);
        }
    }
    
    public bool LaunchBabyEel()
    {
        // Misses are spent in blocks: with 3 per eel and 7 misses, this returns true and leaves 4,
        // then true again and leaves 1, then false.
        if (MissedClicks >= MissedClicksPerEel)
        {
            MissedClicks -= MissedClicksPerEel;
            return true;
        }
        return false;
    }
          
    public void StartNextRound(PBEelGameController controller)
    {
        // Tests the number the new round will have, so going from round 4 to round 5 raises
        // BossRoundNumber to 1.
        if (IsBossRound(GetRoundNumber() + 1))
            ++BossRoundNumber;
        else
            ++NormalRoundsPlayed;
        MissedClicks = 0;

        TryPlayMovieDialog(controller);
    }
          
    public int GetRoundNumber()
    {
        return NormalRoundsPlayed + BossRoundNumber; 
    }
    
    public int GetBossRoundNumber()
    {
        return BossRoundNumber;
    }
          
    public void BashedEel()
    {
        PBMetaGameLogic.Instance.AddToBaseScore(1);
    }
    public void MissedEel()
    {
        // A miss that comes more than ResetMissedClicksTime seconds after the last one starts a
        // new tally, so only quick runs of misses add up.
        if (Time.time - LastMissedClickTime > ResetMissedClicksTime)
        {
            MissedClicks = 0;
        }
        LastMissedClickTime = Time.time;
        ++MissedClicks;
    }
    
    public bool IsEpicLevel()
    {
        return GetRoundNumber() >= FIRST_EPIC_ROUND_NUMBER;
    }
    
    public bool IsFirstEpicLevel()
    {
        return GetRoundNumber() == FIRST_EPIC_ROUND_NUMBER;
    }
    
    public bool IsBossRound()
    {
        return IsBossRound(GetRoundNumber());
    }
    
    private bool IsBossRound(int roundNum)
    {
        // Every fifth round is a boss round, and round 0, before the first StartNextRound, is left
        // out.
        return roundNum != 0 && roundNum % 5 == 0;
    }
    
    public bool ShowFreeHeartTip()
    {
        if (ShowedFreeHeartTip)
            return false;
        // Returns true once per threshold: true at score 150 for the heart at 200, then false
        // until the score reaches 350.
        if (PBMetaGameLogic.Instance.Score >= NextFreeHeartTip)
        {
            ShowedFreeHeartTip = true;
            return true;
        }
        return false;
    }
    
    public int NextFreeHeartScore()
    {
        return NextFreeHeart;
    }
    
    public bool CheckAwardFreeHeart(AudioClip sfx) // could do more here when we have ways to get free hearts
    {
    	if (PBMetaGameLogic.Instance.Score >= NextFreeHeart)
    	{
    		// The threshold moves one step per call, so a score going from 190 to 420 leaves the
    		// heart at 400 for a later call.
    		NextFreeHeart += FREE_HEARTS_POINTS;
    		NextFreeHeartTip = NextFreeHeart - FREE_HEART_TIP_ADJUSTMENT;
    		ShowedFreeHeartTip = false;
    		// The threshold has already moved on, so an award that is refused is not tried again
    		// for this heart.
    		if (!PBMetaGameLogic.Instance.AwardHearts(sfx, 1))
    			return false;
    		return true;
    	}
    	return false;
    }

    #endregion
    ///////
    
    ///////
    #region Internal
    
    #endregion
    ///////
    
    ///////
    #region Messaging

    #endregion
    ///////
	
	///////
	#region Editor

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
	void Reset()
	{
		// This only pertains to a serialization issue in Unity. Any MonoBehaviour that "extends"
        // another MonoBehaviour (i.e. not 1-to-1) can cause persistence bugs.
		if (EnforceOnePerGameScene())	return;
        InitializeEelLogic();
	}

    #endregion
    ///////
    }
}
