/*
 * An enemy the player should leave alone. It takes one hit; letting it pass counts toward an
 * achievement, and slashing it costs a heart. The destroy action scales it up, fades it out after
 * a short delay and shakes the camera. It keeps moving the mask each frame until both tweens
 * finish, then waits for the shake to end.
 */
using Rentavel;
using System.Collections;
using UnityEngine;

namespace DorriNix
{
    public class PBSteelMask : PBSteelEnemyBase
    {
        #region Class Methods
        public override int GetStartingHitPoints()
        {
            return 1;
        }

        public override void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave)
        {
            base.ActivateSpawn(point, wave);
        }

        protected override IEnumerator MissedAction()
        {
            PBSteelGameLogic.Instance.AvoidedMask();
            yield return GBYieldInstructions.ContinueImmediately;
        }

        public override IEnumerator SwipeDestroyAction()
        {
            // The heart is taken at once, before any animation plays.
            PBMetaGameLogic.Instance.DecreaseHearts(1);

            SetHitRotation();

            GBTween grow = new GBTween(this.gameObject);
            grow.Settings.direction = GBTweenDirection.To;
            grow.Settings.type = GBTweenType.Scale;
            grow.Settings.targetValue = new Vector3(1.25f, 1.25f, 1f);
            grow.Settings.duration = 0.5f;
            grow.Settings.easeType = GBEaseType.SineEaseIn;

            GBTween fade = new GBTween(this.gameObject);
            fade.Settings.direction = GBTweenDirection.Between;
            fade.Settings.type = GBTweenType.Color;
            // The fade goes from 0.75 alpha to 0 between 0.25 s and 0.75 s. That outlasts the 0.5
            // s grow, so the fade sets the length of the first loop.
            fade.Settings.targetValue = new Color(1f, 1f, 1f, 0.75f);
            fade.Settings.targetValueB = new Color(1f, 1f, 1f, 0f);
            fade.Settings.startDelay = 0.25f;
            fade.Settings.duration = 0.5f;
            fade.Settings.easeType = GBEaseType.SineEaseIn;

            this.StartCoroutine(grow, GBCoroutineStartCycle.Update);
            this.StartCoroutine(fade, GBCoroutineStartCycle.Update);

            GBCoroutine shake = PBSteelCameraShake.Create();
            StartCoroutine(shake, GBCoroutineStartCycle.Update);

            while(!grow.Finished() || !fade.Finished())
            {
                // Keeps the mask drifting while it animates.
                Move();
                yield return GBYieldInstructions.ContinueUpdate;
            }

            while (!shake.Finished())
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }

            yield break;
        }
        #endregion
    }
}
