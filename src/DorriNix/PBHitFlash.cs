/*
 * Pooled hit-flash effect. StartFlash moves it to a point and restarts its animation. The
 * animation resets scale and colour, then scales toward 10×10 while fading alpha to 0 over 0.15 s,
 * and returns itself to the pool. Pool state is just the object's active flag: checkout activates
 * it, and returning deactivates it and stops any running animation.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBHitFlash : GBMonoBehaviour, IGBPooledItem
    {

        GBCoroutine anim;

        public void StartFlash(Vector2 pos)
        {
            gameObject.transform.SetPositionXY(pos);

            // A flash already playing is stopped, so the new one starts again from scale 1 and
            // full white.
            if (anim != null)
            {
                anim.Stop();
            }

            anim = StartCoroutine(new GBCoroutine(DoFlashAnim), GBCoroutineStartCycle.Update);
        }

        IEnumerator DoFlashAnim()
        {
            gameObject.transform.SetScale(1, 1, 1);
            gameObject.renderer.material.color = Color.white;

            GBTween hitTween = new GBTween(gameObject);
            hitTween.Settings.type = GBTweenType.Scale;
            hitTween.Settings.easeType = GBEaseType.Linear;
            hitTween.Settings.duration = .15f;
            hitTween.Settings.targetValue = new Vector3(10, 10, 1);
            StartCoroutine(hitTween, GBCoroutineStartCycle.Update);

            GBTween fadeTween = new GBTween(gameObject);
            fadeTween.Settings.type = GBTweenType.Color;
            fadeTween.Settings.easeType = GBEaseType.Linear;
            fadeTween.Settings.duration = .15f;
            fadeTween.Settings.targetValue = new Color(1, 1, 1, 0);
            StartCoroutine(fadeTween, GBCoroutineStartCycle.Update);

            // The loop ends as soon as either tween finishes; both share the same duration.
            while (!hitTween.Finished() && !fadeTween.Finished())
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }

            // ReturnToPool stops anim, which is the coroutine running this method, and deactivates
            // the object.
            ReturnToPool();
        }

        #region IGBPooledItem

        public void CheckoutFromPool()
        {
            this.gameObject.SetActive(true);
        }

        public void ReturnToPool()
        {
            if (anim != null)
            {
                anim.Stop();
                anim = null;
            }

            this.gameObject.SetActive(false);
        }

        public bool IsPooled()
        {
            return !this.gameObject.activeSelf;
        }
        #endregion


    }
}
