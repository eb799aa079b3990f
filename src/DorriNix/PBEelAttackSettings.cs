/*
 * Holds the settings for one eel attack wave and the fluent helpers that fill them in. A wave is
 * built by creating a PBEelAttackSettings and chaining extension calls, for example new
 * PBEelAttackSettings().CountAttack(3).Timed(10f).Swirl(speed). Each call writes one or more
 * fields on that same instance and returns it, so later calls overwrite earlier ones that touch
 * the same field. PBPopDelay produces the delay before each pop, either as a growing sequence or
 * as a random pick.
 */
using Rentavel;
using System.Collections.Generic;

namespace DorriNix
{
    /// <summary>
    /// Has plain public fields with no checks of its own. The -1 defaults on Duration and EelCount,
    /// and every field left without an initializer, keep their values until a builder or caller
    /// sets them.
    /// </summary>
    public class PBEelAttackSettings
    {
        // Constant to use with Coin to never destory attacking eels
        public const int NO_COIN_EEL_LIMIT = -1;


        public PBEelEnemyPool   Enemies;
        public GBRange          Duration                = new GBRange(-1,-1);
        public GBRange          EelCount                = new GBRange(-1,-1);
        
        // Behavior
        public GBRange          attackDistanceFromButtercup  = new GBRange(1000,1000);
        public bool             ResetSpawnPointsEachLaunch;
        /// <summary>
        /// With a single value by default. Burst replaces it with one count or a set of counts.
        /// </summary>
        public GBIntSet         BurstCount = new GBIntSet(1);
        public int              SkipPoints = 0;
        public bool             ReversePoints = false;
        /// <summary>
        /// A negative value such as the default -1 marks that no override has been set.
        /// </summary>
        public int              HitPointsOverride = -1;
        public float            InitialDelay = 0;
        public GBRange          LaunchDelay;
        public bool             GroupBursts = false;

        // Wander
        public GBRange          PreAttackSwimSpeed;
        public GBRange          AttackSwimSpeed;
        public GBRange          PostButtercupSwimSpeed;
        public GBRange          ExitArenaSwimSpeed;
        public GBRange          SwirlSpeed;
        public GBRange          HorizontalSineAmplitude;
        public GBRange          HorizontalSineSpeed;
       

        // Attack
        public GBRange          attackDelay;
        /// <summary>
        /// Stays 0 unless Lurk sets it. Pops and Coins use the same 0 to 100 scale for their
        /// chances, with 100 as their default.
        /// </summary>
        public float            lurkChance = 0;
        public GBRange          lurkDistanceFromButtercup;
        public GBRange          lurkTime;
        public GBRange          recuperateTime;

        // Pops
        public float            popChance = 0;
        public GBRange          popDistanceFromButtercup;
        /// <summary>
        /// Starts at a fixed 0 with no increment, so Next returns 0 on every call until Pops
        /// replaces it.
        /// </summary>
        public PBPopDelay       popInitialDelayTime = new PBPopDelay( 0 );
        public GBRange          popShowTime;
        public GBRange          popHideMoveSpeed;
        public GBRange          popHideTime;
        public GBRange          popCount;
        public float            coinChance;
        public bool             neverAttack;

        public bool             Warps                   = false;
        public bool             WarpMovingHorizontal    = false;
        /// <summary>
        /// Set by Warping. WarpingManual sets WarpOffset instead, and neither one clears the field
        /// the other sets.
        /// </summary>
        public float            PassesToButtercup       = 0;
        public float            WarpOffset              = 0;
        public bool             WarpReenterOppositeSide  = false;


        /// <summary>
        /// Starts empty. ResetSpawnPointsOnStart and RandomizeSpawnPoints both default to true.
        /// </summary>
        public List<GBSpawnPointPool>
                                SpawnPoints             = new List<GBSpawnPointPool>();
        public bool             ResetSpawnPointsOnStart = true;
        public bool             RandomizeSpawnPoints    = true;

        public GBRange          InitialRotation;
        public GBRange          RotateTowardsButtercupSpeed;
        public GBRange          RotateTowardButtercupAcceleration;
        public GBRange          RotateTowardsButtercupDelay;
    }

    /// <summary>
    /// Next walks an arithmetic sequence. With First 0.5 and Increment 0.25, successive calls
    /// return 0.5, 0.75, 1.0, and so on.
    /// </summary>
    public class PBPopDelay
    {
        public PBPopDelay( float first, float increment = 0 )
        {
            First = first;
            Increment = increment;
            // Mult counts how many values Next has handed out, so the first result is First
            // itself.
            Mult = 0;
        }

        public float First { get; set; }
        public float Increment { get; set; }
        int Mult { get; set; }

        /// <summary>
        /// Computes the value before incrementing Mult. That makes the sequence state-dependent, so
        /// sharing one instance across eels interleaves their values.
        /// </summary>
        public float Next()
        {
            var res = First+(Increment * Mult);
            ++Mult;
            return res;
        }

        /// <summary>
        /// Treats First and Increment as the two bounds of a GBRange and draws from it. It never
        /// touches Mult, so it does not advance the Next sequence.
        /// </summary>
        public float Random()
        {
            return new GBRange( First, Increment ).Random();
        }
    }

    /// <summary>
    /// Each helper mutates the settings object passed in and returns that same object so calls can
    /// be chained. No helper copies the object or validates its arguments.
    /// </summary>
    public static class PBEelAttackSettingsExtensions
    {
        /// <summary>
        /// The int overloads below wrap their numbers in a GBRange. CountAttack(3) becomes the
        /// range 3 to 3, and CountAttack(2, 5) becomes 2 to 5.
        /// </summary>
        public static PBEelAttackSettings CountAttack( this PBEelAttackSettings value, GBRange eelCount )
        {
            value.EelCount = eelCount;
            return value;
        }
        public static PBEelAttackSettings CountAttack( this PBEelAttackSettings value, int eelCount )
        {
            return value.CountAttack( new GBRange( eelCount, eelCount ) );
        }
        public static PBEelAttackSettings CountAttack( this PBEelAttackSettings value, int min, int max )
        {
            return value.CountAttack( new GBRange( min, max ) );
        }

        // Behavior
        public static PBEelAttackSettings Timed(this PBEelAttackSettings value, GBRange duration)
        {
            value.Duration = duration;
            return value;
        }

        /// <summary>
        /// A single float becomes a zero-width range, so Timed(10f) gives Duration 10 to 10.
        /// </summary>
        public static PBEelAttackSettings Timed( this PBEelAttackSettings value, float duration )
        {
            value.Duration = new GBRange( duration, duration );
            return value;
        }

        // Wander
        public static PBEelAttackSettings Swirl(this PBEelAttackSettings value, GBRange swirlSpeed)
        {
            value.SwirlSpeed = swirlSpeed;
            return value;
        }

        // Attack
        public static PBEelAttackSettings Lurk(this PBEelAttackSettings value, GBRange lurkDistance, GBRange lurkTime, GBRange attackSpeed,
                                                   float lurkChance=100f)
        {
            // The value stored last is the lurkChance argument, 100 unless the caller passes
            // another. This helper also sets AttackSwimSpeed, so a later call that writes that
            // field replaces what Lurk set.
            value.lurkChance = 100f;
            value.lurkDistanceFromButtercup = lurkDistance;
            value.lurkTime = lurkTime;
            value.AttackSwimSpeed = attackSpeed;
            value.lurkChance = lurkChance;

            return value;
        }

        /// <summary>
        /// Sets amplitude and speed together, since both fields feed the same horizontal sine
        /// motion.
        /// </summary>
        public static PBEelAttackSettings Squiggle(this PBEelAttackSettings value, GBRange amplitude, GBRange speed)
        {
            value.HorizontalSineAmplitude = amplitude;
            value.HorizontalSineSpeed = speed;

            return value;
        }

        // Behavior

        public static PBEelAttackSettings Burst(this PBEelAttackSettings value, GBIntSet burstCount, bool groupBursts = false)
        {
            // GroupBursts is always overwritten, so calling Burst without the flag resets it to
            // false.
            value.BurstCount = burstCount;
            value.GroupBursts = groupBursts;

            return value;
        }

        public static PBEelAttackSettings Burst(this PBEelAttackSettings value, int count, bool groupBursts = false)
        {
            return value.Burst(new GBIntSet(count), groupBursts);
        }

        /// <summary>
        /// The flag comes first so that the counts can be a params list, as in Burst(false, 2, 3).
        /// </summary>
        public static PBEelAttackSettings Burst(this PBEelAttackSettings value, bool groupBursts, params int[] values)
        {
            return value.Burst(new GBIntSet(values), groupBursts);
        }

        public static PBEelAttackSettings ResetPointsOnLaunch(this PBEelAttackSettings value)
        {
            // There is no helper that sets this back to false.
            value.ResetSpawnPointsEachLaunch = true;
            return value;
        }

        // Pops
        public static PBEelAttackSettings Pops( this PBEelAttackSettings value, PBPopDelay delay, GBRange showTime, GBRange hideTime, GBRange hideMoveSpeed, 
                                                GBRange popCount, GBRange firstPopDistance, GBRange attackDistance )
        {
            // Forces popChance to 100 on every call. It also overwrites
            // attackDistanceFromButtercup with the attackDistance argument.
            value.popChance = 100;
            value.popInitialDelayTime = delay;
            value.popShowTime = showTime;
            value.popHideTime = hideTime;
            value.popCount = popCount;
            value.popDistanceFromButtercup = firstPopDistance;
            value.attackDistanceFromButtercup = attackDistance;
            value.popHideMoveSpeed = hideMoveSpeed;
            return value;
        }

        public static PBEelAttackSettings SuperSoldier(this PBEelAttackSettings value, GBRange recuperateTime)
        {
            value.recuperateTime = recuperateTime;
            return value;
        }

        /// <summary>
        /// Builds recuperateTime from the two numbers, so SuperSoldier(1, 3) gives the range 1 to
        /// 3.
        /// </summary>
        public static PBEelAttackSettings SuperSoldier( this PBEelAttackSettings value, float minTime, float maxTime )
        {
            value.recuperateTime = new GBRange( minTime, maxTime );
            return value;
        }

        /// <summary>
        /// Stores the range as given, with no check on its bounds.
        /// </summary>
        public static PBEelAttackSettings AttackDelay( this PBEelAttackSettings value, GBRange delay )
        {
           value.attackDelay = delay;
           return value;
        }


        public static PBEelAttackSettings Coins( this PBEelAttackSettings value, float chance = 100, bool neverAttack = true )
        {
            // With the defaults, Coins() sets a coin chance of 100 and neverAttack to true.
            value.coinChance = chance;
            value.neverAttack = neverAttack;
            return value;
        }

        public static PBEelAttackSettings Skip( this PBEelAttackSettings value, int skipPoints )
        {
            // Writes the value straight into SkipPoints, with no check on its size.
            value.SkipPoints = skipPoints;
            return value;
        }

        public static PBEelAttackSettings Reverse( this PBEelAttackSettings value, bool reverse )
        {
            // Stores the flag exactly as passed, so Reverse(false) clears an earlier true.
            value.ReversePoints = reverse;
            return value;
        }

        public static PBEelAttackSettings Delayed( this PBEelAttackSettings value, float delay )
        {
            // Writes a plain float with no check. The field defaults to 0.
            value.InitialDelay = delay;
            return value;
        }

        // While Alive but not hidden
        public static PBEelAttackSettings PostSwimSpeed( this PBEelAttackSettings value, GBRange speed )
        {
            // Replaces PostButtercupSwimSpeed, which stays unset unless this helper or a caller
            // writes it.
            value.PostButtercupSwimSpeed = speed;
            return value;
        }

        // While still in screen
        public static PBEelAttackSettings Warping( this PBEelAttackSettings value, int passesToButtercup, bool horizontal, bool reenterOppositeSide=true )
        {
            // The int count is stored in the float field PassesToButtercup.
            value.Warps = true;
            value.PassesToButtercup = passesToButtercup;
            value.WarpMovingHorizontal = horizontal;
            value.WarpReenterOppositeSide = reenterOppositeSide;
            return value;
        }

        /// <summary>
        /// Sets Warps to true like Warping, but stores an explicit offset instead of a pass count.
        /// </summary>
        public static PBEelAttackSettings WarpingManual( this PBEelAttackSettings value, float warpOffset, bool horizontal, bool reenterOppositeSide = true )
        {
            value.Warps = true;
            value.WarpOffset = warpOffset;
            value.WarpMovingHorizontal = horizontal;
            value.WarpReenterOppositeSide = reenterOppositeSide;
            return value;
        }

        /// <summary>
        /// Replaces PreAttackSwimSpeed, which stays unset unless this helper or a caller writes it.
        /// </summary>
        public static PBEelAttackSettings PreAttackSpeed( this PBEelAttackSettings value, GBRange speed )
        {
            value.PreAttackSwimSpeed = speed;
            return value;
        }
        
        // Rotation
        public static PBEelAttackSettings Rotation( this PBEelAttackSettings value, GBRange rotationDelta, 
                                                    GBRange lookToButtercupTime, GBRange lookDelay )
        {
            // Passes an acceleration range of 0 to 0 to the four-argument overload.
            return value.Rotation( rotationDelta, lookToButtercupTime, lookDelay, new GBRange(0,0) );
        }

        /// <summary>
        /// Maps each argument to the rotation field it feeds. rotationDelta goes to
        /// InitialRotation, lookToButtercupTime to RotateTowardsButtercupSpeed, and lookDelay to
        /// RotateTowardsButtercupDelay.
        /// </summary>
        public static PBEelAttackSettings Rotation( this PBEelAttackSettings value, GBRange rotationDelta, 
                                                    GBRange lookToButtercupTime, GBRange lookDelay, GBRange acceleration )
        {
            value.InitialRotation = rotationDelta;
            value.RotateTowardsButtercupSpeed = lookToButtercupTime;
            value.RotateTowardsButtercupDelay = lookDelay;
            value.RotateTowardButtercupAcceleration = acceleration;
            return value;
        }

        /// <summary>
        /// The preset gives a rotation of -30 to 30, a look speed of 200 to 250 and a delay of 1 to
        /// 3, with no acceleration.
        /// </summary>
        public static PBEelAttackSettings NaturalSwimEasyCircle( this PBEelAttackSettings value )
        {
            return value.Rotation( new GBRange( -30, 30 ), new GBRange( 200, 250 ), new GBRange( 1, 3 ) );
        }

        /// <summary>
        /// The rect presets use a narrower rotation of -25 to 25 and no delay.
        /// </summary>
        public static PBEelAttackSettings NaturalSwimEasyRect( this PBEelAttackSettings value )
        {
            return value.Rotation( new GBRange( -25, 25 ), new GBRange( 100, 150 ), new GBRange( 0, 0 ) );
        }

        /// <summary>
        /// The baby variant halves the look speed range to 50 to 100, compared with 100 to 150. The
        /// rotation and delay ranges are the same for both.
        /// </summary>
        public static PBEelAttackSettings NaturalSwimMediumCircle( this PBEelAttackSettings value, bool isBabyEel = false)
        {
            if (isBabyEel)
            {
                return value.Rotation( new GBRange( -30, 30 ), new GBRange( 50, 100 ), new GBRange( .5f, 1.5f ) );
            }
            else
            {
                return value.Rotation( new GBRange( -30, 30 ), new GBRange( 100, 150 ), new GBRange( .5f, 1.5f ) );
            }
        }

        /// <summary>
        /// Gives the slowest look speed among these presets, at 25 to 50.
        /// </summary>
        public static PBEelAttackSettings NaturalSwimMediumRect( this PBEelAttackSettings value )
        {
            return value.Rotation( new GBRange( -25, 25 ), new GBRange( 25, 50 ), new GBRange( 0, 0 ) );
        }
    }
}
