/*
 * Runs at the start of each wave. DoEnable advances the round in the shared game logic, asks a
 * lazily built enemy generator for the next round, and shows its title, an optional description
 * and at most one tip. DoAction then waits 1.5 seconds and hands that round to the state named
 * "Play". NextRound is the only data passed between the two methods, so DoAction relies on
 * DoEnable having run first. The first-epic-level branch also changes the global score and coin
 * multipliers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rentavel;

namespace DorriNix
{
    public class PBEelState_StartWave : PBEelState
    {
        public const string NAME = "Start_Wave";

        /// <summary>
        /// Built on the first enable and kept for later waves, so the generator carries its state
        /// from round to round.
        /// </summary>
        private PBEelEnemyGenerator Generator;
        private PBEelRound NextRound;

        public PBEelState_StartWave( PBEelGameController controller ) : base( controller )
        {

        }

        public override GBStartNextState DoEnable()
        {
            PBMetaGameLogic.Instance.AutoPauseEnabled = true;

            if ( Generator == null )
            {
                Generator = new PBEelEnemyGenerator( Controller );
            }

            // Called before the GetRoundNumber reads below, so the achievement update and the
            // round-1 check see the round number as StartNextRound left it.
            PBEelGameLogic.Instance.StartNextRound( Controller );

            PBAchievements.Instance.Save();
            PBAchievements.Instance.Game1_Achievements.Achievement05.Update( PBEelGameLogic.Instance.GetRoundNumber() );

            NextRound = Generator.NextRound();

            Controller.WaveTitleAnim.SetText( NextRound.Title, false );
            Controller.WaveTitleAnim.gameObject.SetActive( true );
            Controller.WaveTitleAnim.ResetAnimation();

            string tipText = NextRound.Description;


            // Without a description, SetText is not called on the description object, so it is
            // deactivated rather than left showing the previous wave's text.
            if ( !string.IsNullOrEmpty( tipText ) )
            {
                Controller.WaveDescriptionAnim.SetText( tipText , false);
                Controller.WaveDescriptionAnim.gameObject.SetActive( true );
                Controller.WaveDescriptionAnim.ResetAnimation();

                Controller.WaveTitleAnim.PlayAnimation( 0 );
                Controller.WaveDescriptionAnim.PlayAnimation( 1 );
            }
            else
            {
                Controller.WaveTitleAnim.PlayAnimation( 0 );
                Controller.WaveDescriptionAnim.gameObject.SetActive( false );
            }


            string levelMessage = null;

            // The else-if chain shows at most one tip, and round 1 takes priority over the epic
            // and free-heart tips. The score and coin multipliers are set only in the epic branch.
            if ( PBEelGameLogic.Instance.GetRoundNumber() == 1 )
            {
                levelMessage = "Missed Taps Summon Baby Eels";
            }
            else if ( PBEelGameLogic.Instance.IsFirstEpicLevel()  )
            {
                levelMessage = "2x Point Bonus";

                PBMetaGameLogic.Instance.ScoreMultiplier = 2;
                PBMetaGameLogic.Instance.CoinMultiplier = 1;
            }
            else if ( PBEelGameLogic.Instance.ShowFreeHeartTip() )
            {
                levelMessage = "+1 Life at " + PBEelGameLogic.Instance.NextFreeHeartScore() + " points!";
            }

            if ( levelMessage != null )
            {
                Controller.WaveTipAnim.SetText( levelMessage , false);
                Controller.WaveTipAnim.gameObject.SetActive( true );
                Controller.WaveTipAnim.ResetAnimation();
                Controller.WaveTipAnim.PlayAnimation( 2f );
            }
            else
            {
                // The tip object is hidden whenever no branch above produced a message.
                Controller.WaveTipAnim.gameObject.SetActive( false );
            }


            // Boss rounds also play a one-shot stinger at the title's position.
            if ( NextRound.Type == PBEelRoundType.Boss )
            {
                AudioSource.PlayClipAtPoint( Controller.BossBattleStinger, Controller.WaveTitleAnim.transform.position );
            }

            return null;
        }

        public override void DoDisable()
        {
        }

        public override IEnumerator DoAction()
        {
            // Play starts 1.5 seconds after this state begins and receives the round chosen in
            // DoEnable.
            yield return new GBWaitForSeconds( 1.5f );

            yield return new GBStartNextState( "Play", NextRound );
        }

        public override string Name()
        {
            return NAME;
        }
    }
}
