using UnityEngine;
using Rentavel;

namespace DorriNix
{
    /// <summary>
    /// Eels launch from the top edges, stop, turn 30 to 50 degrees over 2 to 2.5 seconds, then
    /// sprint off.
    /// </summary>
    public class PBEel_BangAUey : PBEelLevel
    {
        public PBEel_BangAUey( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Quick Turns";
        }

        protected override string GetNameB()
        {
            return "Crazy Quick Turns";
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
                // Eels launching from the top edges, swim, stop, rotate
                Attack( GRUNTS, Controller.SpawnPointTopEdges, LAUNCH_HARD, SWIM_CRAZY, launchDirection: true, swimDirection: true )
                    .Timed( DURATION_MED )
                    .AttackDelay( new GBRange( 1f, 1.75f ) ) // Need to 1 second at least to prevent instant rotations (ugly)
                    .PostSwimSpeed( SWIM_SPRINT )
                    .Rotation( ZERO, new GBRange( 30f, 50f ), new GBRange( 2f, 2.5f ) )
            );
        }

        protected override void CreateHard()
        {
            // Hard mode sets the attacks directly instead of calling CreateEasy. Launch speed and
            // the lower attack-delay bound differ from easy.
            Add(
                // Eels launching from the top edges, swim, stop, rotate
                Attack( GRUNTS, Controller.SpawnPointTopEdges, LAUNCH_VERY_HARD, SWIM_CRAZY, launchDirection: true, swimDirection: true )
                    .Timed( DURATION_MED )
                    .AttackDelay( new GBRange( 0.1f, 1.75f ) ) // Less precious time to mess this up
                    .PostSwimSpeed( SWIM_SPRINT )
                    .Rotation( ZERO, new GBRange( 30f, 50f ), new GBRange( 2f, 2.5f ) )
            );
        }
    }
}
