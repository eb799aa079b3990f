/*
 * A pooled visual for a sword that got past the player. StartAnim places it at the given x on the
 * MissedSwordLayout row, plays the missed sound and runs DoAnim. DoAnim lifts it 100 units over
 * one second while the camera shakes, then moves it back down. Once both the descent and the shake
 * are done, it returns itself to its pool. Pool state is the object's active flag: checked out
 * means active, pooled means inactive.
 */
using Rentavel;
using System.Collections;
using UnityEngine;

namespace DorriNix
{
    public class PBSteelMissedSword : GBMonoBehaviour, IGBPooledItem
    { 
        #region Public Variables
        public Transform MissedSwordLayout;
        public AudioClip MissedSound;
        #endregion

        #region Private Variables
        GBCoroutine anim = null;
        #endregion

        #region Methods
        public void StartAnim(float xPos)
        {
            gameObject.transform.SetPosition(xPos, MissedSwordLayout.position.y, MissedSwordLayout.position.z);

            // A new miss cancels the previous animation before starting again.
            if(anim != null)
            {
                anim.Stop();
            }
            anim = StartCoroutine(new GBCoroutine(DoAnim), GBCoroutineStartCycle.Update);

            AudioSource.PlayClipAtPoint(MissedSound, gameObject.transform.position);
        }

        IEnumerator DoAnim()
        {
            GBTween moveUp = new GBTween(this.gameObject);
            moveUp.Settings.direction = GBTweenDirection.To;
            moveUp.Settings.type = GBTweenType.Position;
            moveUp.Settings.easeType = GBEaseType.CircEaseOut;
            moveUp.Settings.duration = 1f;
            // The target is relative, so the rise is 100 units up from wherever StartAnim placed
            // the sword.
            moveUp.Settings.targetValue = new Vector3(0f, 100f, 0f);
            moveUp.Settings.relative = true;
            this.StartCoroutine(moveUp, GBCoroutineStartCycle.Update);

            GBCoroutine shake = PBSteelCameraShake.Create();
            StartCoroutine(shake, GBCoroutineStartCycle.Update);

            while (!moveUp.Finished())
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }


            GBTween moveDown = new GBTween(this.gameObject);
            moveUp.Settings.direction = GBTweenDirection.From;
            moveDown.Settings.type = GBTweenType.Position;
            moveDown.Settings.easeType = GBEaseType.CircEaseIn;
            moveDown.Settings.duration = 1f;
            moveDown.Settings.targetValue = new Vector3(0f, -100f, 1f);
            moveDown.Settings.relative = true;
            this.StartCoroutine(moveDown, GBCoroutineStartCycle.Update);

            // Also waits for the shake, so the object stays until both have ended.
            while (!moveDown.Finished() || !shake.Finished())
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }

            // Ends the animation by deactivating. ReturnToPool also stops anim, which is this
            // coroutine.
            ReturnToPool();

            yield break;
        }

        public void CheckoutFromPool()
        {
            this.gameObject.SetActive(true);
        }

        public void ReturnToPool()
        {
            if(anim != null)
            {
                anim.Stop();
                anim = null;
            }

            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Inactive means the sword is available for checkout.
        /// </summary>
        public bool IsPooled() { return !this.gameObject.activeSelf; }
        #endregion
    }
}
