/*
 * Defines a level of grunts alternating between bottom and top, all with the same fixed rotation
 * settings: two short timed attacks, then two crazy-launch attacks of two eels each. Hard keeps
 * this pattern but lengthens the timed attacks to the medium duration and raises the two-eel
 * attacks to six eels.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBEel_LockOnTarget : PBEelLevel
	{
		public PBEel_LockOnTarget( PBEelGameController controller )
			: base( controller )
		{
		}

		protected override string GetNameA()
		{
			return "Lock On Target";
		}

		protected override string GetNameB()
		{
			return "Homing Eels";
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
			GBRange DELAY_BEFORE_SWIM = new GBRange( 45f, 90f );
			GBRange DELAY_BETWEEN_LAUNCH = new GBRange( 70f, 75f );
			// Min equals max in the angle and time ranges, so every rotation uses exactly 5 and
			// 0.2.
			GBRange ROTATION_ANGLE = new GBRange( 5f, 5f );
			GBRange ROTATION_TIME = new GBRange( 0.2f, 0.2f );
			float GAP_BETWEEN_ATTACK = 2f;

			Add(
				Attack( GRUNTS, BOTTOM, LAUNCH_EASY, SWIM_HARD, launchDirection: true, swimDirection: true )
					.Timed( DURATION_SHORT )
					.Rotation( DELAY_BEFORE_SWIM, DELAY_BETWEEN_LAUNCH, ROTATION_TIME, ROTATION_ANGLE )
			);

			Append(
				Attack( GRUNTS, TOP, LAUNCH_EASY, SWIM_HARD, launchDirection: true, swimDirection: true )
					.Timed( DURATION_SHORT )
					.Rotation( DELAY_BEFORE_SWIM, DELAY_BETWEEN_LAUNCH, ROTATION_TIME, ROTATION_ANGLE )
				, 0
			);

			// Appended with DURATION_SHORT.max plus GAP_BETWEEN_ATTACK (2), the same value as the
			// bottom attack that follows.
			Append(
				Attack( GRUNTS, TOP, LAUNCH_CRAZY, SWIM_HARD, launchDirection: true, swimDirection: true )
					.CountAttack( 2 )
					.Rotation( DELAY_BEFORE_SWIM, DELAY_BETWEEN_LAUNCH, ROTATION_TIME, ROTATION_ANGLE )
					,
				DURATION_SHORT.max + GAP_BETWEEN_ATTACK
			);

			Append(
				Attack( GRUNTS, BOTTOM, LAUNCH_CRAZY, SWIM_HARD, launchDirection: true, swimDirection: true )
					.CountAttack( 2 )
					.Rotation( DELAY_BEFORE_SWIM, DELAY_BETWEEN_LAUNCH, ROTATION_TIME, ROTATION_ANGLE )
					,
				DURATION_SHORT.max + GAP_BETWEEN_ATTACK
			);
		}

		protected override void CreateHard()
		{
			CreateEasy();

			ProcessSettings( delegate( PBEelAttackSettings settings )
			{
				// Settings with a nonzero duration upper bound move to DURATION_MED. The Append
				// numbers were already computed from DURATION_SHORT.max in CreateEasy, so they do
				// not change.
				if ( settings.Duration.max != 0 )
				{
					settings.Duration = DURATION_MED;
				}

				// Settings whose eel-count upper bound is exactly 2 become a fixed 6; any other
				// count is left alone.
				if ( settings.EelCount.max == 2 )
				{
					settings.EelCount = new GBRange( 6, 6 );
				}
			} );
		}
	}
}
