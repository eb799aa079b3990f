/*
 * Defines a level of super soldiers launched from a 16-point circle for the short duration with
 * the normal recoup setting. Hard reuses that attack and changes only its attack swim speed.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEel_SuperSoldiers : PBEelLevel
    {
        public PBEel_SuperSoldiers( PBEelGameController controller )
            : base( controller )
        {
        }

        protected override string GetNameA()
        {
            return "Super Soldiers";
        }

        protected override string GetNameB()
        {
            return "Super-Duper Soldiers";
        }

        protected override bool PenaltyForMissedEel()
        {
            return true;
        }

        protected override void CreateEasy()
        {
            Add(
                 Attack( SUPER_SOLDIERS, CIRCLE_16, LAUNCH_MED, SWIM_EASY, launchDirection: true, swimDirection: true )
                    .Timed( DURATION_SHORT )
                    .NaturalSwimMediumCircle( false )
                    .SuperSoldier( SUPER_SOLDER_RECOUP_NORMAL )
            );
        }

        protected override void CreateHard()
        {
            // Add same attacks as first group of EASY, then Make them HARD (major thing is... faster Super Soldiers)
            CreateEasy();

            // The last assignment decides the value, so the hard attack swims at SWIM_MED_HARD; no
            // other setting differs from easy.
            ProcessSettings( delegate( PBEelAttackSettings settings )
            {
                settings.AttackSwimSpeed = LAUNCH_VERY_HARD;

                settings.AttackSwimSpeed = SWIM_MED_HARD;
            } );
        }
    }
}
