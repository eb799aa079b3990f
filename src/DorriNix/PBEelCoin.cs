/*
 * Runs a collectible coin that the player clicks. Reset activates or hides the coin, restores its
 * scale and matches its collider to its visibility. A click on an uncollected coin credits an
 * achievement and coin points, starts a scale tween and disables the collider. Reset must run once
 * before IsClickable or a click, because it fetches the collider.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBEelCoin : GBMonoBehaviour
    {
        GBCoroutine     CollectedAnim;
        /// <summary>
        /// Captured on the first Reset and restored on every later one, since the collected tween
        /// changes the scale.
        /// </summary>
        Vector3?        RevertScale = null;
        CircleCollider2D Collider;

        public AudioClip CollectedSound;

        public bool IsCollected
        {
            // Stays true from a click until the next Reset clears the animation.
            get{ return CollectedAnim != null; }
        }

        public void Reset( bool active, float zOrder )
        {
            if (Collider == null)
            {
                Collider = this.GetComponent<CircleCollider2D>();
            }
            if (CollectedAnim != null)
            {
                // Stops an animation that is still playing, so the old tween does not keep scaling
                // the coin after it is reused.
                CollectedAnim.Stop();
                CollectedAnim = null;
            }
            if (RevertScale != null)
            {
                transform.localScale = RevertScale.Value;
            }
            else
            {
                RevertScale = transform.localScale;
            }

            gameObject.SetActive(active);
            if (active)
            {
                // Only changes depth when the coin becomes active, so a hidden coin keeps its old
                // z.
                transform.SetPositionZ(zOrder);
            }
            Collider.enabled = active;
        }

        public void IsClickable( bool clickable )
        {
            // Collider is null until Reset has run at least once.
            Collider.enabled = clickable;
        }

        void OnMouseDown()
        {
            if (!IsCollected)
            {
                PBAchievements.Instance.Game1_Achievements.Achievement03.Update(1);

                PBMetaGameLogic.Instance.AddToCoinPoints();

                // Start animation
                CollectedAnim = CreateCollectedTween();
                // Assigned before starting, so IsCollected turns true immediately and blocks
                // repeat credit.
                StartCoroutine(CollectedAnim);

                // Disable collider to ignore further clicks
                Collider.enabled = false;

                AudioSource.PlayClipAtPoint(CollectedSound, transform.position);
            }
        }

        GBCoroutine CreateCollectedTween()
        {
            var tween = new GBTween( gameObject );
            tween.Settings.direction = GBTweenDirection.To;
            tween.Settings.type = GBTweenType.Scale;
            tween.Settings.easeType = GBEaseType.BackEaseIn;
            // Sets the ease's extra parameter for BackEaseIn.
            tween.Settings.optParam1 = 6.5f;
            tween.Settings.duration = .5f;

            return tween;
        }
    }
}
