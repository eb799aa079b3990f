/*
 * Defines a level where 15 grunts are launched in a single burst from a 15-point circle, with the
 * reverse order chosen at random, and then pop in timed groups through the Pops settings. Hard is
 * the same attack with a shorter second Pops range, 0.5 instead of 0.75.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEel_SynchronziedBiting : PBEelLevel
    {
        public PBEel_SynchronziedBiting( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Synchronized Biting";
        }

        protected override string GetNameB()
        {
            return "Pro Synchronized Biting";
        }

        protected override bool PenaltyForMissedEel()
        {
            return true;
        }

        public override int MinimumBossLevel()
        {
            return 1;
        }

        protected override void CreateEasy()
        {
            // 15 eels launched at once, popping in groups of 3 with 1 skip between each
            int toSpawn = 15;
            float electricChairDelay = 0.2f;
            // With 15 eels and a 0.2 delay: 1 / 0.2 = 5 and (15 - 5) * 0.2 = 2, so the sync delay
            // is 2. The division is float because electricChairDelay is a float.
            float electricSyncDelay = ( toSpawn - ( 1 / electricChairDelay ) ) * electricChairDelay; // minus 1 (speed of first eel) / electric chair speed

            int burst = 3;
            int skip = 1;

            // Burst(toSpawn, false) together with CountAttack(toSpawn) puts all 15 eels in one
            // burst. The last Pops range is fixed at 5 below POP_FIRST_DISTANCE_MED.min, with min
            // and max equal.
            Add(
                Attack( GRUNTS, CIRCLE_15, LAUNCH_INSTANT, BOSS_SWIM_MED, launchDirection: false, swimDirection: true )
                    .CountAttack( toSpawn )
                    .Burst( toSpawn, false )
                    .Skip( skip )
                    .Reverse( RandomReverse() )
                    .PreAttackSpeed( SWIM_8 )
                    .Pops(
                        new PBPopDelay( 0f, electricChairDelay ),
                        new GBRange( 0.75f, 0.75f ),
                        new GBRange( electricSyncDelay, electricSyncDelay ),
                        ZERO,
                        new GBRange( burst, burst ),
                        POP_FIRST_DISTANCE_MED,
                        new GBRange( POP_FIRST_DISTANCE_MED.min - 5f, POP_FIRST_DISTANCE_MED.min - 5f )
                    )
            );
        }

        protected override void CreateHard()
        {
            int toSpawn = 15;

            float electricChairDelay = 0.2f;
            // Same formula and result as easy: 2.
            float electricSyncDelay = ( toSpawn - ( 1 / electricChairDelay ) ) * electricChairDelay; // minus 1 (speed of first eel) / electric chair speed

            // Matches easy except the second Pops range is 0.5, and the skip and group size are
            // written as the literals 1 and 3.
            Add(
                Attack( GRUNTS, CIRCLE_15, LAUNCH_INSTANT, BOSS_SWIM_MED, launchDirection: false, swimDirection: true )
                    .CountAttack( toSpawn )
                    .Burst( toSpawn, false )
                    .Skip(1)
                    .Reverse( RandomReverse() )
                    .PreAttackSpeed( SWIM_8 )
                    .Pops( new PBPopDelay( 0f, electricChairDelay ), new GBRange( 0.5f, 0.5f ), new GBRange( electricSyncDelay, electricSyncDelay ), ZERO, new GBRange( 3, 3 ), POP_FIRST_DISTANCE_MED, new GBRange( POP_FIRST_DISTANCE_MED.min - 5f, POP_FIRST_DISTANCE_MED.min - 5f ) )
            );
        }
    }
}
