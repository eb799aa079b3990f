/*
 * Implements a swipeable chest enemy that needs 15 hits to open. Each hit lifts it upward and
 * restarts a scale pulse. When the base update loop finds its hit points exhausted,
 * SwipeDestroyAction fetches the coin count from game logic, opens the chest with a coin fountain
 * and award text, and lets it keep moving for five seconds. While the award animation plays,
 * PauseMotion freezes it until ChestOpenAnimationFinished clears the flag. A chest that falls back
 * without opening simply closes.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBSteelChest : PBSteelEnemyBase
    {
        [SerializeField]
		private PBChestAnim chest;
        public ParticleSystem CoinFountain;
		public EffectManager AwardText;
		public AudioClip OpenSound;
		
		/// <summary>
		/// Holds the current hit pulse so a new swipe or a close can stop it before another starts.
		/// </summary>
		private GBTween hitPulse;

		public override int GetStartingHitPoints()
		{
			return 15;
		}
		
		public override void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave)
		{
			base.ActivateSpawn(point, wave);
			AwardText.gameObject.SetActive(false);
			CloseChestImmediately();
			// Each spawned chest adds one to this achievement's progress.
			PBAchievements.Instance.Game3_Achievements.Achievement03.Update(1);
		}

        public override bool UserSwiped(Vector2 hitPos, int swipeID, PBSteelGameController controller)
        {
			if (base.UserSwiped(hitPos, swipeID, controller))
			{
				controller.BattleMeter.UpdateMeter();
				// Replaces the vertical velocity with an upward kick of 100–150, so the chest
				// rises again after each hit.
				Velocity.y = new GBRange(100,150).Random();
				
				// Stops the previous pulse so two scale tweens never fight over the same object.
				if (hitPulse != null)
				{
					hitPulse.Stop();
				}
				hitPulse = new GBTween(gameObject);
				hitPulse.Settings.direction = GBTweenDirection.Between;
				hitPulse.Settings.targetValue = new Vector3(1f, 1f, 1f);
				// Scales between normal size and 1.35× in x and y, ping-ponging once over 0.25
				// seconds.
				hitPulse.Settings.targetValueB = new Vector3(1.35f, 1.35f, 1f);
				hitPulse.Settings.type = GBTweenType.Scale;
				hitPulse.Settings.duration = 0.25f;
				hitPulse.Settings.easeType = GBEaseType.CircEaseInOut;
				hitPulse.Settings.mode = GBTweenMode.PingPong;
				hitPulse.Settings.repeatCount = 1;
				StartCoroutine(hitPulse, GBCoroutineStartCycle.Update);
				
				return true;
			}
            return false;
        }

        protected override IEnumerator MissedAction()
        {
            CloseChest();
			yield return GBYieldInstructions.ContinueUpdate;
        }

        public override IEnumerator SwipeDestroyAction()
        {
            int coinCount = PBSteelGameLogic.Instance.OpenedChest();
            OpenChestWithCoins(coinCount);
            float dur = 0;
            // Moves the chest for 5 seconds of frame time. Move does nothing while PauseMotion is
            // set, so time spent paused counts toward the 5 seconds.
            while (dur < 5)
            {
                dur += Time.deltaTime;
                Move();
                yield return GBYieldInstructions.ContinueUpdate;
            }
            CloseChest();
        }
		
		private void CloseChest()
		{
			if (hitPulse != null)
			{
				hitPulse.Stop();
			}
			chest.CloseChest();
            CoinFountain.gameObject.SetActive(false);
		}
		
		public void CloseChestImmediately()
		{
			chest.CloseChestImmediately();
			CoinFountain.gameObject.SetActive(false);
		}
		
		private void OpenChestWithCoins(int coinCount)
		{
			chest.StartOpenChestAnim();
			
			CoinFountain.maxParticles = coinCount;
			// Spreads the coins over one fountain cycle. For example, 20 coins with a 2-second
			// duration emit 10 per second.
			CoinFountain.emissionRate = coinCount/CoinFountain.duration;
            CoinFountain.gameObject.ForceSetActive();
			// Freezes the chest in place until the award text animation calls
			// ChestOpenAnimationFinished.
			PauseMotion = true;
			
			AwardText.SetText("+" + coinCount, false);
			AwardText.gameObject.SetActive(true);
			AwardText.ResetAnimation();
			AwardText.PlayAnimation(ChestOpenAnimationFinished);
			
			AudioSource.PlayClipAtPoint(OpenSound, transform.position);
		}
		
		public void ChestOpenAnimationFinished()
		{
			PauseMotion = false;
		}
    }
}
