/*
 * Defines a level that starts with timed grunt waves on a circle and a rectangle, then a lurking
 * circle wave, then four counted coin-carrying attacks, one from each screen edge. Hard runs the
 * same sequence and finishes with a super soldier wave.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEel_GreedIsGood : PBEelLevel
    {
        public PBEel_GreedIsGood( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Greed Is Good";
        }

        protected override string GetNameB()
        {
            return "Armored Cars";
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
            // Shared by the four edge attacks, each of which passes it to CountAttack as a range
            // of 2 to 3.
            GBRange DELAY_BETWEEN_ATTACKS = new GBRange( 2f, 3f );

            Add(
                     Attack( GRUNTS, CIRCLE_32, LAUNCH_EASY, SWIM_MED, launchDirection: true, swimDirection: true )
                        .Timed( DURATION_MED )
                        .NaturalSwimMediumCircle()
                );

            // Appended with 0, unlike the later attacks, which get 4 or a random value.
            Append(
                    Attack( GRUNTS, RECT, LAUNCH_EASY, SWIM_MED, launchDirection: true, swimDirection: true )
                        .Timed( DURATION_MED )
                        .NaturalSwimMediumRect(),
                0
            );

            // Lurk takes a medium distance, the default lurk time, easy swim speed and 100.
            Append(
                Attack( GRUNTS, CIRCLE_32, LAUNCH_RELAXED, SWIM_EASY, launchDirection: true, swimDirection: true )
                    .Lurk( LURK_DISTANCE_MED, LURK_TIME_DEFAULT, SWIM_EASY, 100f )
                    .Timed( DURATION_MED ),
                4
            );

            // Each edge attack is appended with its own random range: 0 to 1 here, then 1 to 3, 3
            // to 6 and 6 to 9 for the left, bottom and right edges.
            Append(
                Attack( GRUNTS, TOP_EDGES, LAUNCH_RELAXED, SWIM_EASY_MED, launchDirection: true, swimDirection: true )
                    .CountAttack( DELAY_BETWEEN_ATTACKS )
                    .Coins(100, true),
                new GBRange( 0, 1 ).Random()
            );

            Append( 
                Attack( GRUNTS, LEFT_EDGES, LAUNCH_RELAXED, SWIM_EASY_MED, launchDirection: true, swimDirection: true )
                    .CountAttack( DELAY_BETWEEN_ATTACKS )
                    .Coins( 100, true ),
                new GBRange( 1, 3 ).Random()
            );

            Append(
                Attack( GRUNTS, BOTTOM_EDGES, LAUNCH_RELAXED, SWIM_EASY_MED, launchDirection: true, swimDirection: true )
                    .CountAttack( DELAY_BETWEEN_ATTACKS )
                    .Coins( 100, true ),
                new GBRange( 3, 6 ).Random()
            );

            Append(
                Attack( GRUNTS, RIGHT_EDGES, LAUNCH_RELAXED, SWIM_EASY_MED, launchDirection: true, swimDirection: true )
                    .CountAttack( DELAY_BETWEEN_ATTACKS )
                    .Coins( 100, true ),
                new GBRange( 6, 9 ).Random()
            );

        }

        protected override void CreateHard()
        {
            // Hard reuses every easy attack unchanged and then appends one more.
            CreateEasy();

            Append(
                // Finish off with "super soldiers"
                Attack( SUPER_SOLDIERS, CIRCLE_32, LAUNCH_RELAXED, SWIM_EASY_MED, launchDirection: true, swimDirection: true )
                   .Timed( DURATION_MED )
                   .SuperSoldier( SUPER_SOLDER_RECOUP_NORMAL )
                   .NaturalSwimMediumCircle(),
               new GBRange( 3, 6 ).Random()
            );
        }
    }
}
