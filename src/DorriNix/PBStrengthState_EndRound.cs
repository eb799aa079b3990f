/*
 * Ends a round. On entry it saves achievements, stops input and the AI, draws a prize, and shows
 * the prize text along with the matching chest animation. DoAction waits until the text animation
 * has reported finished and the chest's item or coin animation is done. It then grants the prize
 * and moves to Start_Round. The award drawn in DoEnable is kept in m_award and read later by
 * ItemAnimationFinished and DoAction, so DoEnable has to run first.
 */
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBStrengthState_EndRound : PBStrengthState
	{
		public const string NAME = "End_Round";

		public PBStrengthState_EndRound( PBStrengthGameController controller ) : base( controller ) 
		{
			
		}

		public override GBStartNextState DoEnable()
		{
            // Reset on every entry, because this state object is reused each round and the flag
            // from the last round would otherwise skip the wait.
            m_textAnimFinished = false;

            PBAchievements.Instance.Save();

            Controller.GameInput.StopInput();

            Controller.FezzikAI.StopAI();

            m_award = PBStrengthGameLogic.Instance.GetAward();
            // A heart draw is redrawn while the player holds the maximum number of hearts. The
            // loop ends only when GetAward returns some other type.
            while ( PBStrengthAwardType.Heart == m_award.Type && PBMetaGameLogic.Instance.AtMaxHearts() )
            {
                // Player is at max hearts and we rolled a heart, continue spinning the wheel.
                m_award = PBStrengthGameLogic.Instance.GetAward();
            }

            switch (m_award.Type)
            {
            case PBStrengthAwardType.Heart:
                Controller.PrizeText.SetText("Prize: A Heart!");
                Controller.PrizeText.gameObject.SetActive(true);
                Controller.PrizeText.ResetAnimation();
                Controller.PrizeText.PlayAnimation(AnimationFinishedHandler);
                Controller.Chest.OpenChestWithHeart();
                break;

            case PBStrengthAwardType.Peanut:
                Controller.PrizeText.SetText("Prize: Fezzik's Peanut!");
                Controller.PrizeText.gameObject.SetActive(true);
                Controller.PrizeText.ResetAnimation();
                Controller.PrizeText.PlayAnimation(AnimationFinishedHandler);
                Controller.Chest.OpenChestWithPeanut();
                break;

            case PBStrengthAwardType.Coins:
                Controller.PrizeText.SetText("Prize: " + m_award.CoinCount + " Coins!");
                Controller.PrizeText.gameObject.SetActive(true);
                Controller.PrizeText.ResetAnimation();
                Controller.PrizeText.PlayAnimation(AnimationFinishedHandler);
                // Both magnet values are zero, so noMagnetCoins equals CoinCount. The emission
                // rate is then CoinCount per one-second duration; for example, 20 coins emit at 20
                // per second.
                float duration = 1.0f;
                float         magnetsRunning = 0;
                float         magnetsClipping = 0;
                float         magnetTime = magnetsRunning + magnetsClipping;
                float         noMagnetCoins = m_award.CoinCount - magnetTime;
                Controller.Chest.CoinFountain.emissionRate = noMagnetCoins / duration;
                Controller.Chest.OpenChestWithCoins();
                break;
            }
            // No next state is returned here; the move to Start_Round comes from DoAction.
            return null;
		}

        bool ItemAnimationFinished()
        {
            switch (m_award.Type)
            {
                case PBStrengthAwardType.Coins:
                    // Coins count as done once the fountain has stopped playing. Hearts and
                    // peanuts wait on ItemAnim instead.
                    return !Controller.Chest.CoinFountain.isPlaying;
                default:
                    return Controller.Chest.ItemAnim.IsFinished( 1 );
            }
        }

		public override void DoDisable()
		{
            Controller.PrizeText.gameObject.SetActive(false);
			Controller.Fezzik.IntroFinishedCallback();
		}

		public override IEnumerator DoAction()
		{
            // spare a frame for prize to spawn
            yield return GBYieldInstructions.ContinueUpdate;

            // The text flag is set by AnimationFinishedHandler, which every DoEnable branch passes
            // to PrizeText.PlayAnimation. Both the text and the item animation must be done before
            // the loop exits.
            while (!m_textAnimFinished || !ItemAnimationFinished())
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }

            // The prize is granted only after both animations finish. A heart also plays
            // earnHeartClip and adds exactly one heart.
            switch (m_award.Type)
            {
                case PBStrengthAwardType.Heart:
                    PBMetaGameLogic.Instance.AwardHearts( Controller.earnHeartClip, 1);
                    PBStrengthGameLogic.Instance.EarnedHeart();
                    break;
                    
                case PBStrengthAwardType.Peanut:
                    PBStrengthGameLogic.Instance.EarnedPeanut();
                    break;
                    
                case PBStrengthAwardType.Coins:
                    PBMetaGameLogic.Instance.AddToCoinPoints( m_award.CoinCount );
                    break;
            }

            yield return new GBStartNextState(PBStrengthState_StartRound.NAME);
		}

		public void AnimationFinishedHandler()
        {
            m_textAnimFinished = true;
        }
        
        public override string Name()
        {
            return NAME;
        }
        private bool m_textAnimFinished = false;

        /// <summary>
        /// Set in DoEnable and read by ItemAnimationFinished and DoAction.
        /// </summary>
        private PBStrengthAwardData m_award = null;
    }
}
