/*
 * Defines a level built on the invader spawn points. It opens with a burst-of-three grunt attack
 * warping horizontally for 15 loops, then adds a warping grunt attack whose first launch
 * reconfigures the shared invader pool. Once the earlier waves are done, a single mothership eel
 * carrying coins follows. Hard raises speeds, sends three warping grunts instead of one, and adds
 * a hemisphere attack with a burst pattern.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEel_Invaders : PBEelLevel
    {
        public PBEel_Invaders( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Invaders";
        }

        protected override string GetNameB()
        {
            return "Invaders Command";
        }

        protected override bool PenaltyForMissedEel()
        {
            return true;
        }

        protected override void CreateEasy()
        {
            float distanceDefault = 30f;
            // With burst at 3, CountAttack(burst * 15) asks for 45 eels, which is 15 bursts of 3.
            int burst = 3;

            Add(
                Attack( GRUNTS, Controller.SpawnPointsInvaders, LAUNCH_STEADY_MED, SWIM_4, launchDirection: false, swimDirection: true )
                    .WarpingManual( distanceDefault, HORIZONTAL )
                    .Reverse( false )
                    .Burst( burst, false )
                    .CountAttack( burst * 15 ) // 15 loops
            );

            PBEelWave warpingGrunts = Append(
                Attack( GRUNTS, Controller.SpawnPointsInvaders, LAUNCH_INSTANT, SWIM_SPRINT, true, true )
                    .Warping( 5, HORIZONTAL )
                    .CountAttack( 1 )
                , 0
            );

            // Controller.SpawnPointsInvaders is the same pool object the first attack uses, so
            // this reverse, order and reset change is not limited to the warping wave.
            warpingGrunts.PrepFirstLaunch = delegate
            {
                Controller.SpawnPointsInvaders.Reverse = true;
                Controller.SpawnPointsInvaders.Random = false;
                Controller.SpawnPointsInvaders.ResetPool();
            };

            WaitForPreviousWaveToComplete( Round );

            // Appended after the wait with a random number between 2 and 4, from the mothership
            // spawn points.
            Append(
               Attack( GRUNTS, Controller.SpawnPointsInvadersMothership, LAUNCH_INSTANT, SWIM_5, launchDirection: false, swimDirection: true )
                   .CountAttack( 1 )
                   .Coins( 100, true ),
               new GBRange( 2, 4 ).Random()
            );
        }

        protected override void CreateHard()
        {
            float distanceDefault = 30f;
            int burst = 3;

            // Same as easy except SWIM_5 instead of SWIM_4.
            Add( Attack( GRUNTS, Controller.SpawnPointsInvaders, LAUNCH_STEADY_MED, SWIM_5, launchDirection: false, swimDirection: true )
                    .WarpingManual( distanceDefault, HORIZONTAL )
                    .Reverse( false )
                    .Burst( burst, false )
                    .CountAttack( burst * 15 )
                  ); // 15 loops


            // Hard sends three warping grunts at a steady medium launch and warp speed instead of
            // one instant sprinter.
            PBEelWave warpingGrunts = Append(
                Attack( GRUNTS, Controller.SpawnPointsInvaders, LAUNCH_STEADY_MED, SWIM_WARP, true, true )
                    .Warping( 5, HORIZONTAL )
                    .CountAttack( 3 )
                , 0
            );

            // Same shared-pool reconfiguration as in easy.
            warpingGrunts.PrepFirstLaunch = delegate
            {
                Controller.SpawnPointsInvaders.Reverse = true;
                Controller.SpawnPointsInvaders.Random = false;
                Controller.SpawnPointsInvaders.ResetPool();
            };

            WaitForPreviousWaveToComplete( Round );

            Append(
               Attack( GRUNTS, Controller.SpawnPointsInvadersMothership, LAUNCH_INSTANT, SWIM_5, launchDirection: false, swimDirection: true )
                   .CountAttack( 1 )
                   .Coins( 100, true ),
               new GBRange( 2, 4 ).Random()
            );

            // A hard-only attack on the hemisphere points, appended with 0 and using the burst
            // pattern {1, 1, 1, 2}.
            Append(
                Attack( GRUNTS, Controller.SpawnPointsHemisphere, LAUNCH_MED, SWIM_EASY_HARD, launchDirection: false, swimDirection: true )
                    .Timed( DURATION_MED )
                    .Burst( false, new int[] { 1, 1, 1, 2 } ),
                0
            );
        }
    }
}
