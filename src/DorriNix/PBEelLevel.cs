/*
 * Builds a round's waves from attack settings, with subclasses giving each level an easy and a
 * hard version. GetRound calls CreateEasy or CreateHard based on Difficult. These start with Add,
 * which replaces Round with a new round, or with Mix, which copies waves from another round.
 * Append then adds further waves, and WaitForPreviousWaveToComplete can chain them. The static
 * ranges are shared presets for durations, launch delays, swim speeds, lurk and pop timing. The
 * properties re-read the controller's enemy pools and spawn-point pools each time they are used.
 */
using Rentavel;
using UnityEngine;
using System;

namespace DorriNix
{
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
public abstract class PBEelLevel
{
    // FIELDS
#region FIELDS

    protected PBEelGameController Controller;
    
    protected static GBRange DURATION_SHORT = new GBRange(10, 10);
    protected static GBRange DURATION_MED = new GBRange(15, 15);
    protected static GBRange DURATION_LONG = new GBRange(20, 20);
    
    /// <summary>
    /// Launch presets are passed to Attack as launchDelay. Equal bounds give a fixed delay, for
    /// example a steady 0.5 with LAUNCH_STEADY_MED.
    /// </summary>
    protected static GBRange LAUNCH_RELAXED = new GBRange(2f, 4f);
    protected static GBRange LAUNCH_EASY = new GBRange(1f, 2f);
    protected static GBRange LAUNCH_MED = new GBRange(0.75f, 1.5f);
    protected static GBRange LAUNCH_HARD = new GBRange(0.35f, 0.75f);
    protected static GBRange LAUNCH_VERY_HARD = new GBRange(0.2f, 0.5f);
    protected static GBRange LAUNCH_CRAZY = new GBRange(0.125f, 0.25f);
    protected static GBRange LAUNCH_CRAZY_SAUCE = new GBRange(0.05f, 0.125f);
    protected static GBRange LAUNCH_INSTANT = new GBRange(0, 0);
    protected static GBRange LAUNCH_STEADY_EASY = new GBRange(1.75f, 1.75f);
    protected static GBRange LAUNCH_STEADY_MED = new GBRange(0.5f, 0.5f);
    protected static GBRange LAUNCH_STEADY_HARD = new GBRange(0.25f, 0.25f);


    protected static GBRange SWIM_1 = new GBRange(35, 35);
    protected static GBRange SWIM_2 = new GBRange(50, 50);
    protected static GBRange SWIM_3 = new GBRange(75, 75);
    protected static GBRange SWIM_4 = new GBRange(100, 100);
    protected static GBRange SWIM_5 = new GBRange(125, 125);
    protected static GBRange SWIM_6 = new GBRange(150, 150);
    protected static GBRange SWIM_7 = new GBRange(165, 165);
    protected static GBRange SWIM_8 = new GBRange(175, 175);

    protected static GBRange SWIM_CREEP = new GBRange(20, 30);
    
    /// <summary>
    /// Static initializers run in textual order, so these combined ranges must stay below SWIM_1 to
    /// SWIM_8. For example, SWIM_EASY is 35 to 50 and SWIM_MED_HARD is 75 to 125.
    /// </summary>
    protected static GBRange SWIM_EASY = new GBRange(SWIM_1.min, SWIM_2.max);
    protected static GBRange SWIM_EASY_MED = new GBRange(SWIM_1.min, SWIM_3.max);
    protected static GBRange SWIM_MED = new GBRange(SWIM_3.min, SWIM_4.max);
    protected static GBRange SWIM_HARD = new GBRange(SWIM_5.min, SWIM_6.max);

    protected static GBRange SWIM_EASY_HARD = new GBRange(SWIM_1.min, SWIM_5.max);
    protected static GBRange SWIM_MED_HARD = new GBRange(SWIM_3.min, SWIM_5.max);

    protected static GBRange SWIM_CRAZY = new GBRange(SWIM_7.min, SWIM_8.max);
    /// <summary>
    /// These ranges scale the crazy bounds, giving 330 to 350 for sprint and 495 to 525 for warp.
    /// </summary>
    protected static GBRange SWIM_SPRINT = new GBRange(SWIM_7.min * 2, SWIM_8.max * 2);
    protected static GBRange SWIM_WARP = new GBRange(SWIM_7.min * 3, SWIM_8.max * 3);

    protected static GBRange SWIM_WIDE_RANGE = new GBRange(SWIM_2.min, SWIM_7.max);


    protected static GBRange LURK_DISTANCE_MED = new GBRange(115, 130);
    protected static GBRange LURK_DISTANCE_HARD = new GBRange(90, 115);
    protected static GBRange LURK_TIME_DEFAULT = new GBRange(1, 5);
    
    
    // DOUBLE BOSS FIELDS
    
    protected static GBRange LAUNCH_DOUBLE_BOSS = new GBRange(0.75f, 0.75f);

    protected static GBRange BOSS_SWIM_CREEP = new GBRange(22, 22);
    protected static GBRange BOSS_SWIM_CRAWL = new GBRange(40, 40);
    protected static GBRange BOSS_SWIM_SLOW = new GBRange(60, 60);
    protected static GBRange BOSS_SWIM_MED = new GBRange(70, 70);
    protected static GBRange BOSS_SWIM_FAST = new GBRange(80, 80);
    protected static GBRange BOSS_SWIM_SPRINT = new GBRange(200, 200);
    
    protected static GBRange POP_FIRST_DISTANCE_FAR = new GBRange(150, 150);
    protected static GBRange POP_FIRST_DISTANCE_MED = new GBRange(120, 120);
    protected static GBRange POP_FIRST_DISTANCE_CLOSE = new GBRange(80, 80);
    protected static GBRange POP_FIRST_DISTANCE_RANGED = new GBRange(150, 275);

    protected static GBRange POP_ATTACK_DISTANCE_VERY_CLOSE = new GBRange(58, 58);
    
    protected static GBRange POP_TIME_LONG = new GBRange(4, 8);
    protected static GBRange POP_TIME_MED = new GBRange(2, 4);
    protected static GBRange POP_TIME_SHORT = new GBRange(1, 2);
    protected static GBRange POP_TIME_VERY_SHORT = new GBRange(.5f, 1);
    protected static PBPopDelay POP_DELAY_NONE = new PBPopDelay(0, 0);
    
    protected static GBRange SUPER_SOLDER_RECOUP_NORMAL = new GBRange(1, 2);
    
    // NEW FIELDS
    protected static GBRange ZERO = new GBRange(0, 0);
    protected static GBRange INFINITE = new GBRange(float.MaxValue, float.MaxValue);
    
    protected static bool HORIZONTAL = true;
    protected static bool VERTICAL = false;
    
    protected PBEelEnemyPool GRUNTS { get { return Controller.Grunts; } }
    protected PBEelEnemyPool CHILDREN { get { return Controller.Children; } }
    protected PBEelEnemyPool SUPER_SOLDIERS { get { return Controller.SuperSoldiers; } }
    protected PBEelEnemyPool BOSS { get { return Controller.Boss; } }
    
    // LEGACY FIELDS
    protected GBSpawnPointPool CIRCLE_15 { get { return Controller.SpawnPointsCircle15; } }
    protected GBSpawnPointPool CIRCLE_16 { get { return Controller.SpawnPointsCircle16; } }
    protected GBSpawnPointPool CIRCLE_32 { get { return Controller.SpawnPointsCircle32; } }
    protected GBSpawnPointPool TOP { get { return Controller.SpawnPointsTop; } }
    protected GBSpawnPointPool BOTTOM { get { return Controller.SpawnPointsBottom; } }
    protected GBSpawnPointPool LEFT { get { return Controller.SpawnPointsLeft; } }
    protected GBSpawnPointPool RIGHT { get { return Controller.SpawnPointsRight; } }
    protected GBSpawnPointPool TOP_EDGES { get { return Controller.SpawnPointTopEdges; } }
    protected GBSpawnPointPool BOTTOM_EDGES { get { return Controller.SpawnPointBottomEdges; } }
    protected GBSpawnPointPool LEFT_EDGES { get { return Controller.SpawnPointLeftEdges; } }
    protected GBSpawnPointPool RIGHT_EDGES { get { return Controller.SpawnPointRightEdges; } }
    protected GBSpawnPointPool BOSS_BOTTOM { get { return Controller.SpawnPointBoss; } }
    /// <summary>
    /// BOSS_1 and BOSS_BOTTOM return the same pool.
    /// </summary>
    protected GBSpawnPointPool BOSS_1 { get { return Controller.SpawnPointBoss; } }
    protected GBSpawnPointPool BOSS_2 { get { return Controller.SpawnPointBoss2; } }
    protected GBSpawnPointPool BOSS_DRIVE_BYS { get { return Controller.SpawnPointBossBottomLeft; } }
    protected GBSpawnPointPool GRUNTS_CIRCLE { get { return Controller.SpawnPointBossGrunts; } }
    
    /// <summary>
    /// A new array is built on each read, so a caller that changes it does not affect other reads.
    /// </summary>
    protected GBSpawnPointPool[] RECT
    {
        get { return new GBSpawnPointPool[] { TOP, BOTTOM, LEFT, RIGHT }; }
    }
    protected GBSpawnPointPool[] RECT_EDGES
    {
        get { return new GBSpawnPointPool[] { TOP_EDGES, BOTTOM_EDGES, LEFT_EDGES, RIGHT_EDGES }; }
    }
    protected GBSpawnPointPool[] CIRCLE_32_AND_RECT
    {
        get
        {
            return new GBSpawnPointPool[]
            {
                CIRCLE_32,
                TOP, BOTTOM, LEFT, RIGHT
            };
        }
    }
    
    
    /// <summary>
    /// Round is null until Add or Mix first runs. After that it holds the most recently built
    /// round.
    /// </summary>
    protected PBEelRound Round { get; private set; }
    
    public bool Difficult { get; set; }
    protected virtual PBEelRoundType GetEelRoundType() { return PBEelRoundType.Normal; }
    
    
#endregion

    //=======================================//

    // METHODS
#region METHODS

    public PBEelLevel(PBEelGameController controller)
    {
        Controller = controller;
        Difficult = false;
    }

    protected abstract string GetNameA();
    protected abstract string GetNameB();
    protected abstract bool PenaltyForMissedEel();
    protected abstract void CreateEasy();
    protected abstract void CreateHard();

    public virtual int MinimumBossLevel() { return 0; }

    public string GetName()
    {
        if (Difficult)
            return GetNameB();
        return GetNameA();
    }
    
    /// <summary>
    /// The round is rebuilt on every call, so switching Difficult and calling again gives the other
    /// version.
    /// </summary>
    public PBEelRound GetRound()
    {
        if (!Difficult)
            CreateEasy();
        else
            CreateHard();
        return Round;
    }

    protected void Add(PBEelAttackSettings attack)
    {
        // The given attack becomes the first wave. Anything built earlier is thrown away.
        Round = new PBEelRound(GetName(), Controller, GetEelRoundType(), attack);
        // Levels with the miss penalty get an extra PBMissedEelWave of children on the
        // missed-click circle. These launch instantly at medium speed after a crazy-speed
        // approach.
        if (PenaltyForMissedEel())
                Round.AddWave(new PBMissedEelWave(Round,
                PBEelAttackSettingsExtensions.NaturalSwimMediumCircle(
                    Attack(Controller.Children,
                    Controller.SpawnPointsCircle16_MissedClick,
                    LAUNCH_INSTANT,
                    SWIM_MED).PreAttackSpeed(SWIM_CRAZY)
                , true), Controller));
    }
    
    protected void Mix(PBEelRound R)
    {
        for (int i = 0; i < R.WaveCount; i++)
        {
            // Missed-click waves are skipped so that a mixed round does not copy another level's
            // penalty wave. It keeps only its own penalty wave, if Add created one.
            if (R.GetWave(i) is PBMissedEelWave)
                continue;

                
            var wave = (R.GetWave(i) as PBEelWave);
            // When no round exists yet, an empty one is made with no first attack. This lets Mix
            // start a level on its own.
            if (Round == null)
                Round = new PBEelRound(GetName(), Controller, GetEelRoundType());
            Round.AddWave(wave);
        }
    }

    protected PBEelAttackSettings Attack(PBEelEnemyPool pool, GBSpawnPointPool[] points, GBRange launchDelay, GBRange swimSpeed,
        bool launchDirection = true, bool swimDirection = true)
    {
        var result = new PBEelAttackSettings();
        result.Enemies = pool;
        result.SpawnPoints.AddRange(points);
        // The two flags set RandomizeSpawnPoints and ResetSpawnPointsOnStart, in that order.
        result.RandomizeSpawnPoints = launchDirection;
        result.ResetSpawnPointsOnStart = swimDirection;

        result.LaunchDelay = launchDelay;
        result.PreAttackSwimSpeed = swimSpeed;
        // One speed is used for the three attack phases, while the exit speed is always
        // SWIM_CRAZY. Callers change single phases afterwards with the fluent extensions, such as
        // PreAttackSpeed.
        result.AttackSwimSpeed = swimSpeed;
        result.PostButtercupSwimSpeed = swimSpeed;
        result.ExitArenaSwimSpeed = SWIM_CRAZY;
        return result;
    }
    protected PBEelAttackSettings Attack(PBEelEnemyPool pool, GBSpawnPointPool points, GBRange launchDelay, GBRange swimSpeed,
        bool launchDirection = true, bool swimDirection = true)
    {
        return Attack(pool, new GBSpawnPointPool[] { points }, launchDelay, swimSpeed, launchDirection, swimDirection);
    }

    protected PBEelWave Append(PBEelAttackSettings attack, float delay = 0)
    {
        // This changes the settings object passed in, so reusing it for another wave also changes
        // this wave's delay. Round must already exist, from Add or Mix.
        attack.InitialDelay = delay;
        var wave = new PBEelWave(attack, Controller);
        Round.AddWave(wave);
        return wave;
    }

    public void ProcessSettings(Action<PBEelAttackSettings> del)
    {
        // Runs after GetRound and lets a caller adjust every regular wave's settings. Missed-click
        // waves are left out.
        for (int i = 0; i < Round.WaveCount; i++)
        {
            if (Round.GetWave(i) is PBMissedEelWave)
                continue;
            del.Invoke((Round.GetWave(i) as PBEelWave).Settings);
        }
    }
    
    protected bool RandomReverse()
    {
        var reverse = UnityEngine.Random.Range(0f, 100f);
        // Gives true or false with even odds.
        return reverse >= 50;
    }
    protected GBRange RandomSwirl(float min, float max)
    {
        // Flips the sign of both bounds together, so (30, 60) becomes either (30, 60) or (-30,
        // -60).
        var swirlDir = UnityEngine.Random.Range(0f, 100f) >= 50 ? 1 : -1;
        return new GBRange(min*swirlDir, max*swirlDir);
    }

    protected void WaitForPreviousWaveToComplete(GBRound round)
    {
        // Walks back from the last wave to index 1, and each regular wave waits on the wave before
        // it. If that wave is a missed-click wave, it waits on the one before that instead. For
        // waves [A, M, B, C], C waits on B, B waits on A, and M waits on nothing.
        for (int i = round.WaveCount-1; i >= 1; i--)
        {
            var currWave = (PBEelWave)round.GetWave(i);
            var prevWave = round.GetWave(i-1);
     
            if (currWave is PBMissedEelWave)
                continue;
            if (prevWave is PBMissedEelWave)
            {
                // A missed-click wave at index 0 leaves the wave at index 1 with nothing to wait
                // on.
                if (i-2 >= 0)
                    prevWave = round.GetWave(i-2);
                else
                    continue;
            }
            
            currWave.AddWaitForFinish(prevWave);
        }
    }

#endregion

    }

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
}
