/*
 * Defines a level of three stages: a timed grunt wave on a 32-point circle, then a single reversed
 * grunt sprinting from the left edge (from the bottom at warp speed in hard), then, after
 * WaitForPreviousWaveToComplete, a timed super soldier wave. Easy and hard share this shape and
 * differ only in the second attack's spawn points and speed and in the last attack's launch speed.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBEel_Deserter : PBEelLevel
	{
		public PBEel_Deserter( PBEelGameController controller )
			: base( controller )
		{
		}

		protected override string GetNameA()
		{
			return "Running Scared";
		}

		protected override string GetNameB()
		{
			return "Coward of the County";
		}

        protected override bool PenaltyForMissedEel()
        {
            return true;
        }

        protected override void CreateEasy()
		{
            Add(
					Attack( GRUNTS, CIRCLE_32, LAUNCH_MED, SWIM_MED, launchDirection: true, swimDirection: true )
						.Timed( DURATION_MED )
						.NaturalSwimMediumCircle()
				);

            // The single eel is appended with a random number between 2 and 3, and unlike the
            // circle attacks it has launchDirection false.
            Append(
					Attack( GRUNTS, Controller.SpawnPointLeftEdges, LAUNCH_INSTANT, SWIM_SPRINT, launchDirection: false, swimDirection: true )
						.Reverse( true )
						.CountAttack( 1 ),
                    new GBRange( 2, 3 ).Random()
                );

            WaitForPreviousWaveToComplete( Round );

            // Super soldiers use the normal recoup setting and a relaxed launch, appended with a
            // random number between 3 and 6.
            Append(
					Attack( SUPER_SOLDIERS, CIRCLE_32, LAUNCH_RELAXED, SWIM_EASY_MED, launchDirection: true, swimDirection: true )
						.Timed( DURATION_MED )
						.SuperSoldier( SUPER_SOLDER_RECOUP_NORMAL )
						.NaturalSwimMediumCircle(),
                    new GBRange( 3, 6 ).Random()
                );
        }

        protected override void CreateHard()
        {
            Add(
                    Attack( GRUNTS, CIRCLE_32, LAUNCH_MED, SWIM_MED, launchDirection: true, swimDirection: true )
                        .Timed( DURATION_MED )
                        .NaturalSwimMediumCircle()
                );

            // Hard swaps the left-edge sprinter for one from the bottom spawn points at SWIM_WARP.
            Append(
                    Attack( GRUNTS, Controller.SpawnPointsBottom, LAUNCH_INSTANT, SWIM_WARP, launchDirection: false, swimDirection: true )
                        .Reverse( true )
                        .CountAttack( 1 ),
                    new GBRange( 2, 3 ).Random()
                );

            WaitForPreviousWaveToComplete( Round );

            // Launch speed rises from relaxed to medium; everything else matches easy.
            Append(
                    Attack( SUPER_SOLDIERS, CIRCLE_32, LAUNCH_MED, SWIM_EASY_MED, launchDirection: true, swimDirection: true )
                        .Timed( DURATION_MED )
                        .SuperSoldier( SUPER_SOLDER_RECOUP_NORMAL )
                        .NaturalSwimMediumCircle(),
                    new GBRange( 3, 6 ).Random()
                );
        }
	}
}
