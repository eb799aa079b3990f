/*
 * A meter reward, shown as a chest or a heart, that pops in and shrinks away when collected.
 * Appear and Collect each stop the current animation and start a new one on the master coroutine
 * controller. Appear activates the object after an optional delay and bounces it from zero up to
 * its original scale. Collect bounces it down to zero and then grants the reward. A heart reports
 * to the achievement counter as soon as it is collected but is awarded only when the shrink ends;
 * a chest adds to the game logic's SpawnChestCount at that same point.
 */
using Rentavel;
using UnityEngine;

namespace DorriNix
{
    public class PBSteelMeterGoodie : GBMonoBehaviour
    { 
        #region Public Variables
        public AudioSource AppearSfx;
        public ParticleSystem AppearParticles;
        public AudioSource CollectSfx;
        public ParticleSystem CollectParticles;

        public GameObject ChestVisuals;
        public GameObject HeartVisuals;

        /// <summary>
        /// Source of the earn-heart clip that is passed to AwardHearts.
        /// </summary>
        public PBSteelGameController Controller;
        #endregion

        #region Private Variables
        PBSteelMeterGoodieType _type;
        /// <summary>
        /// Authored scale, captured on the first Appear. It is nullable so it is recorded once and
        /// never replaced by a shrunken scale later.
        /// </summary>
        Vector3? GoodieStartScale;
        GBCoroutine Anim;
        /// <summary>
        /// Stored here because AppearAnim reads it only once it starts running.
        /// </summary>
        float AppearDelay = 0f;
        #endregion

        #region Properties
        public bool Collected { get; private set; }

        /// <summary>
        /// Setting the type also switches which visual child is shown, so the two never show
        /// together.
        /// </summary>
        public PBSteelMeterGoodieType type 
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                ChestVisuals.SetActive(_type == PBSteelMeterGoodieType.CHEST);
                HeartVisuals.SetActive(_type == PBSteelMeterGoodieType.HEART);
            }
        }
        #endregion

        #region Class Functions
        public void Appear(float delay)
        {
            // Captured before any tween shrinks the object, since both animations tween to or from
            // this scale.
            if (GoodieStartScale == null)
            {
                GoodieStartScale = this.transform.localScale;
            }

            AppearDelay = delay;

            // Cleared so the meter's collect check applies again to the new appearance.
            Collected = false;
            if (Anim != null)
            {
                Anim.Stop();
            }

            Anim = new GBCoroutine(AppearAnim);
            // Runs on the master controller rather than on this object, which ShowChests(false)
            // may have deactivated.
            GBMasterCoroutineController.Instance.StartCoroutine(Anim, GBCoroutineStartCycle.Update);
        }

        System.Collections.IEnumerator AppearAnim()
        {
            if (AppearDelay > 0f)
            {
                yield return new GBWaitForSeconds(AppearDelay);
            }

            // The object becomes visible only after the delay.
            this.gameObject.ForceSetActive(true, GBActiveScopeFlags.Self, false);
            AppearParticles.Play();
            if (AppearSfx != null)
            {
                AppearSfx.Play();
            }

            GBTweenData tweenData = new GBTweenData
            {
                type = GBTweenType.Scale,
                easeType = GBEaseType.BounceEaseOut,
                duration = 1f,
                direction = GBTweenDirection.Between,
                targetValue = Vector3.zero,
                targetValueB = GoodieStartScale.Value
            };

            yield return StartCoroutine(new GBTween(this.gameObject, tweenData), GBCoroutineStartCycle.Update);

            yield break;
        }

        public void Collect()
        {
            // Set first, so the meter stops calling Collect on later steps.
            Collected = true;
            if (Anim != null)
            {
                Anim.Stop();
            }

            if (type == PBSteelMeterGoodieType.HEART)
            {
                // The heart achievement counts right away, even though the heart itself is awarded
                // later.
                PBSteelGameLogic.Instance.EarnedHeart();
            }

            Anim = new GBCoroutine(CollectAnim);
            GBMasterCoroutineController.Instance.StartCoroutine(Anim, GBCoroutineStartCycle.Update);
        }

        System.Collections.IEnumerator CollectAnim()
        {
            CollectParticles.Play();
            if (CollectSfx != null)
            {
                CollectSfx.Play();
            }

            GBTweenData tweenData = new GBTweenData
            {
                type = GBTweenType.Scale,
                easeType = GBEaseType.BounceEaseIn,
                duration = 1f,
                direction = GBTweenDirection.Between,
                targetValue = GoodieStartScale.Value,
                targetValueB = Vector3.zero              
            };

            yield return StartCoroutine(new GBTween(this.gameObject, tweenData), GBCoroutineStartCycle.Update);

            // The reward is granted only after the shrink tween completes. Stopping Anim before
            // then, as a new Appear does, skips it.
            if (type == PBSteelMeterGoodieType.HEART)
            {
                PBMetaGameLogic.Instance.AwardHearts(Controller.earnHeartClip, 1);
            }
            else if(type == PBSteelMeterGoodieType.CHEST)
            {
                PBSteelGameLogic.Instance.SpawnChestCount++;
            }

            yield break;
        }
        #endregion
    }
}
