/*
 * Defines a level where grunts warp in four at a time from all four sides, each side a counted
 * attack appended with 0. Left and top share one random reverse flag and right and bottom take the
 * opposite, so facing sides always have opposite Reverse flags. Hard reuses those attacks and sets
 * each count to 6.
 */
using UnityEngine;
using Rentavel;
using System;

namespace DorriNix
{
    public class PBEel_Surrounded : PBEelLevel
    {
        public PBEel_Surrounded( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Surrounded";
        }

        protected override string GetNameB()
        {
            return "Buttercup's Last Stand";
        }

        protected override bool PenaltyForMissedEel()
        {
            return true;
        }

        public override int MinimumBossLevel()
        {
            return 2;
        }

        protected override void CreateEasy()
        {
            // Drawn once per CreateEasy call, so CreateHard, which calls CreateEasy, gets its own
            // draw.
            bool randomReverse = RandomReverse();
            int spawnCount = 4;

            // Left and right warp horizontally, top and bottom vertically, all with the same
            // spawnCount of 4.
            Add(
                // Create grunts eels on all sides
                Attack( GRUNTS, LEFT, LAUNCH_STEADY_MED, SWIM_CRAZY, launchDirection: false, swimDirection: true )
                    .Warping( spawnCount, HORIZONTAL )
                    .Reverse( randomReverse )
                    .CountAttack( 4 )
            );

            Append(
                Attack( GRUNTS, RIGHT, LAUNCH_STEADY_MED, SWIM_CRAZY, launchDirection: false, swimDirection: true )
                    .Warping( spawnCount, HORIZONTAL )
                    .Reverse( !randomReverse )
                    .CountAttack( 4 ),
                0
            );

            Append(
                Attack( GRUNTS, TOP, LAUNCH_STEADY_MED, SWIM_CRAZY, launchDirection: false, swimDirection: true )
                    .Warping( spawnCount, VERTICAL )
                    .Reverse( randomReverse )
                    .CountAttack( 4 ),
                0
            );

            Append(
                Attack( GRUNTS, BOTTOM, LAUNCH_STEADY_MED, SWIM_CRAZY, launchDirection: false, swimDirection: true )
                    .Warping( spawnCount, VERTICAL )
                    .Reverse( !randomReverse )
                    .CountAttack( 4 ),
                0
            );
        }

        protected override void CreateHard()
        {
            CreateEasy();

            ProcessSettings( delegate( PBEelAttackSettings settings )
            {
                // Applied to each settings object the delegate receives, replacing the
                // CountAttack(4) set in CreateEasy.
                settings.CountAttack( 6 );
            } );
        }
    }
}
