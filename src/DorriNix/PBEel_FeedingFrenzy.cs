/*
 * Defines a level of grunts launched at crazy speed from a 16-point circle for the long duration.
 * Each attack gets a random value between -30 and 30 in its first rotation slot. Hard adds a
 * second, medium-launch attack from the rectangle spawn points.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEel_FeedingFrenzy : PBEelLevel
    {
        public PBEel_FeedingFrenzy( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Feeding Frenzy";
        }

        protected override string GetNameB()
        {
            return "Royal Feeding Frenzy";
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
            Add(
                Attack( GRUNTS, CIRCLE_16, LAUNCH_CRAZY, SWIM_EASY_HARD, launchDirection: true, swimDirection: true )
                    .Timed( DURATION_LONG )
                    .Rotation( new GBRange( -30f, 30f ), ZERO, ZERO )
            );
        }

        protected override void CreateHard()
        {
            CreateEasy();

            // The number passed with Append is DURATION_LONG.max / 2f, computed when the level is
            // built, so it follows whatever upper bound DURATION_LONG has.
            Append( Attack( GRUNTS, RECT, LAUNCH_MED, SWIM_EASY_HARD, launchDirection: true, swimDirection: true )
                    .Timed( DURATION_LONG )
                    .Rotation( new GBRange( -30f, 30f ), ZERO, ZERO ),
                    DURATION_LONG.max / 2f );
        }
    }
}
