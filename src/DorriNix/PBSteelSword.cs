/*
 * A sword enemy with one hit point. When it is missed and DoNoHarm is unset, the player loses one
 * heart and a missed-sword effect starts at the sword's x position. A counted swipe updates the
 * battle meter. When destroyed, the sword plays a shrink tween and a fade tween together while it
 * keeps moving.
 */
using System.Collections;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBSteelSword : PBSteelEnemyBase
	{	
		public PBSteelMissedSwordPool MissedSwordPool;
		
		public PBSteelGameController Controller;

		public override int GetStartingHitPoints() {
			return 1;
		}

        protected override IEnumerator MissedAction()
		{
            // The Play state sets DoNoHarm on game over, so swords that drop after that cost
            // nothing.
            if (DoNoHarm == false)
            {
                PBMetaGameLogic.Instance.DecreaseHearts(1);

                var ms = MissedSwordPool.CheckoutPooledItem();
                ms.StartAnim(gameObject.transform.position.x);
            }

			yield return GBYieldInstructions.ContinueImmediately;
		}

		public override bool UserSwiped(Vector2 hitPos, int swipeID, PBSteelGameController controller) {
			// The meter is updated only when the base class reports that the swipe counted.
			if(base.UserSwiped(hitPos, swipeID, controller)) {
				controller.BattleMeter.UpdateMeter();
				return true;
			}
			
			return false;
		}

		public override IEnumerator SwipeDestroyAction() {
            // If Controller is not assigned, the movie dialog is skipped, but the slash is still
            // counted.
            if (Controller != null)
            {
                PBSteelGameLogic.Instance.TryPlayMovieDialog(Controller);
            }

            PBSteelGameLogic.Instance.SlashedStandardSword();

			yield return new GBCoroutine(SwordDestroyAnim);
		}

		#region IEnumerators
		protected IEnumerator SwordDestroyAnim() {
			SetHitRotation();
			
			var shrink = new GBTween(gameObject);
			shrink.Settings.direction 		= GBTweenDirection.To;
			shrink.Settings.type			= GBTweenType.Scale;
			shrink.Settings.targetValue 	= new Vector3(0.75f, 0.75f, 1.0f);
			shrink.Settings.duration		= 0.5f;
			shrink.Settings.easeType		= GBEaseType.SineEaseIn;
			
			StartCoroutine(shrink, GBCoroutineStartCycle.Update);
			
			var fade = new GBTween(gameObject);
			fade.Settings.direction = GBTweenDirection.Between;
			fade.Settings.type 		= GBTweenType.Color;
			fade.Settings.targetValue 	= new Color(0.25f, 0.25f, 0.25f, 0.75f);
			fade.Settings.targetValueB 	= new Color(0.25f, 0.25f, 0.25f, 0.0f);
			fade.Settings.duration		= 0.5f;
			fade.Settings.easeType		= GBEaseType.SineEaseIn;

			StartCoroutine(fade, GBCoroutineStartCycle.Update);
			
			// Both tweens last 0.5 s and run at the same time. The loop ends only when both are
			// done, and Move keeps the sword travelling meanwhile.
			while(!shrink.Finished() || !fade.Finished()) {
				Move();
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}
		#endregion
	}
}
