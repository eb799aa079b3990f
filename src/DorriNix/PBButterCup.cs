/*
 * Manages the Buttercup character's alive, dead and resurrecting states. ResetLogic finds the
 * Swim, Die and Resurrect Heart children under Position and puts the character back in the
 * swimming state. A trigger overlap with an attacking eel's mouth swaps to the die sprite, plays a
 * sound, removes a heart and sends that eel back to idle. ResurrectionAnim wraps a heart
 * grow-and-fade animation that calls ResetLogic partway through. ResetLogic must run before a
 * trigger or the animation, since both use the child references it fills.
 */
using UnityEngine;
using System.Diagnostics;
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBButterCup : GBMonoBehaviour
    {
        public const string TAG = "Buttercup";

        public bool Alive { get; private set; }

        public AudioClip ButtercupDieSound;
        public AudioClip ButtercupResurrectSound;

        GameObject SwimSprite
        {
            get;
            set;
        }
        GameObject DieSprite
        {
            get;
            set;
        }
        GameObject ResurrectHeart
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the tag at startup so that other objects can identify this one by the Buttercup
        /// tag.
        /// </summary>
        void Awake()
        {
            tag = TAG;
        }

        /// <summary>
        /// Each call looks up the three children again and shows swim only, with die and heart
        /// hidden. Both ResurrectionAction and OnTriggerEnter2D read the references cached here.
        /// </summary>
        public void ResetLogic()
        {
            Alive = true;

            SwimSprite = gameObject.FindChild("Position/Swim");
            SwimSprite.ForceSetActive(true);

            DieSprite = gameObject.FindChild("Position/Die");
            DieSprite.SetActive(false);

            ResurrectHeart = gameObject.FindChild("Position/Resurrect Heart");
            ResurrectHeart.SetActive(false);
        }

        public GBCoroutine ResurrectionAnim()
        {
            return new GBCoroutine(ResurrectionAction);
        }

        private IEnumerator ResurrectionAction()
        {
            // The heart grows from 0 to this scale on x and y, while z stays 1.
            float MAX_SCALE = 3;

            // Animate heart growing and fading out
            var heartIn = new GBTweenData();
            heartIn.direction = GBTweenDirection.Between;
            heartIn.targetValue = new Vector3(0, 0, 1);
            heartIn.targetValueB = new Vector3(MAX_SCALE, MAX_SCALE, 1);
            heartIn.duration = 0.4f;
            heartIn.easeType = GBEaseType.QuadEaseOut;
            heartIn.type = GBTweenType.Scale;

            // Sets the heart fully opaque, because the fade-out at the end of an earlier
            // resurrection leaves it faded.
            ResurrectHeart.renderer.material.color = new Color(1, 1, 1, 1);
            ResurrectHeart.SetActive(true);

            AudioSource.PlayClipAtPoint(ButtercupResurrectSound, ResurrectHeart.transform.position);

            yield return new GBTween(ResurrectHeart, heartIn);


            // ResetLogic hides the heart and sets Alive to true again. The next line shows the
            // heart again so that its fade-out can be seen over the swimming sprite.
            ResetLogic();
            ResurrectHeart.SetActive(true);
            yield return GBTween.FadeOut(ResurrectHeart,0.25f);
            ResurrectHeart.SetActive(false);
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            // The Alive check stops a second overlap while already dead from taking another heart.
            if (Alive && collider.tag == "Eel Mouth")
            {
                // Eel mouth is part of 'Attacking' state, and when
                // it overlaps ButtercupSwim sprite collider
                // the ButtercupDieSprite should be visible instead
                var eel = collider.gameObject.GetParent().GetParent().GetParent().GetComponent<PBEelEnemy>();
                // The mouth collider sits three levels below the object that holds PBEelEnemy. An
                // overlap only counts while that eel is attacking.
                if (eel.IsAttacking())
                {
                    Alive = false;

                    SwimSprite.SetActive(false);
                    DieSprite.ForceSetActive(true);
                    
                    AudioSource.PlayClipAtPoint(ButtercupDieSound,gameObject.transform.position);
                    PBMetaGameLogic.Instance.DecreaseHearts();
                    
                    // Reset eel so a new attack can be launched
                    eel.SetIdle();
                }
            }
        }

        /// <summary>
        /// The Conditional attribute compiles calls to this method only into editor builds. When
        /// EnforceOnePerGameObject returns false, the tag is left unchanged.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        new void Reset()
        {
            if(!EnforceOnePerGameObject())
                return;

            tag = TAG;
        }
    }
}
