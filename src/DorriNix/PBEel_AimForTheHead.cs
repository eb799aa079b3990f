/*
 * Defines a level whose easy form is one timed wave of grunts launched around a 32-point circle
 * with easy natural swimming. The hard form reuses that wave and rewrites its settings.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEel_AimForTheHead : PBEelLevel
    {
        public PBEel_AimForTheHead( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Aim For The Head";
        }

        protected override string GetNameB()
        {
            return "Let The Epic Levels Begin!";
        }

        protected override bool PenaltyForMissedEel()
        {
            return true;
        }

        protected override void CreateEasy()
        {
             Add(
                Attack( GRUNTS, CIRCLE_32, LAUNCH_MED, SWIM_EASY, launchDirection: true, swimDirection: true )
                    .Timed( DURATION_SHORT)
                    .NaturalSwimEasyCircle()
            );
        }

        protected override void CreateHard()
        {
            // Easy's attack is built first so the delegate below has the same wave to modify.
            CreateEasy();

            ProcessSettings( delegate( PBEelAttackSettings settings )
            {
                // The chained assignment gives all three swim phases the same hard speed; the
                // launch delay is then set to crazy and the duration to long.
                settings.PreAttackSwimSpeed = settings.AttackSwimSpeed = settings.PostButtercupSwimSpeed = SWIM_HARD;
                settings.LaunchDelay = LAUNCH_CRAZY;


                settings.Timed( DURATION_LONG );
            } );
        }
    }
}
