/*
 * Drives a two-part progress meter. A front figure walks 125 steps from FrontStart toward
 * FrontEnd, then a back figure walks 125 steps from BackStart to BackEnd, and the cycle repeats.
 * Each UpdateMeter call advances one step, plays a footstep when the animator sits in an idle
 * state, and collects the front or back goodie once the figure passes its collect marker.
 * Finishing the back walk switches to the front and shows a new pair of goodies, so goodies appear
 * every 250 calls. ResetMeter has to run first, because it computes the step widths.
 */
using Rentavel;
using UnityEngine;

namespace DorriNix
{
    public class PBSteelMeter : GBMonoBehaviour
    {
        #region Constants
        /// <summary>
        /// Steps per half. The step width is the marker distance divided by these.
        /// </summary>
        private const int TOTAL_FRONT_STEPS = 125;
        private const int TOTAL_BACK_STEPS = 125;
        #endregion

        #region Public Fields
        public Animator FrontAnim;
        public GameObject FrontStart;
        public GameObject FrontEnd;
        public GameObject FrontCollectChest;
        public Animator BackAnim;
        public GameObject BackStart;
        public GameObject BackEnd;
        public GameObject BackCollectChest;
        public PBSteelMeterGoodie FrontGoodie;
        public PBSteelMeterGoodie BackGoodie;

        public AudioClip[] Footsteps;
        #endregion

        #region Private Fields
        /// <summary>
        /// Which half UpdateMeter advances. It flips only when a half reaches its step total.
        /// </summary>
        private bool doingFront = true;
        private int footstepIdx = 0;
        private int frontStepCount = 0;
        private float frontStepWidth = 0f;
        private int backStepCount = 0;
        private float backStepWidth = 0f;

        #endregion

        #region Class Methods 
        public void ResetMeter()
        {
            doingFront = true;

            float dist = FrontEnd.transform.position.x - FrontStart.transform.position.x;
            // Example: markers 500 units apart give 4 units per step. A negative distance walks
            // the figure toward decreasing x.
            frontStepWidth = dist / TOTAL_FRONT_STEPS;

            dist = BackEnd.transform.position.x - BackStart.transform.position.x;
            backStepWidth = dist / TOTAL_BACK_STEPS;

            // The markers are hidden, and only their positions are used.
            FrontStart.SetActive(false);
            FrontEnd.SetActive(false);
            FrontCollectChest.SetActive(false);
            BackStart.SetActive(false);
            BackEnd.SetActive(false);
            BackCollectChest.SetActive(false);

            SetToFront(true);

            // Goodies start hidden. The first pair appears after one full front walk and one full
            // back walk.
            ShowChests(false);
        }

        public void UpdateMeter()
        {
            if (doingFront)
            {
                StepFrontAnim();
            }
            else
            {
                StepBackAnim();
            }
        }

        void SetToFront(bool front)
        {
            FrontAnim.gameObject.SetActive(front);
            // Whichever half becomes active, both figures return to their start and both counts
            // reset.
            FrontAnim.gameObject.transform.SetPositionXY(FrontStart.transform.localPosition);
            frontStepCount = 0;

            BackAnim.gameObject.SetActive(!front);
            BackAnim.gameObject.transform.SetPositionXY(BackStart.transform.localPosition);
            backStepCount = 0;
        }

        public void ShowChests(bool show)
        {
            if (show)
            {
                FrontGoodie.type = PBSteelMeterGoodieType.CHEST;
                FrontGoodie.Appear(0f);

                // The back slot offers a heart unless hearts are already at maximum, in which case
                // it offers a second chest.
                if(!PBMetaGameLogic.Instance.AtMaxHearts())
                {
                    BackGoodie.type = PBSteelMeterGoodieType.HEART;
                }
                else
                {
                    BackGoodie.type = PBSteelMeterGoodieType.CHEST;
                }
                // The half-second delay staggers the back goodie after the front one.
                BackGoodie.Appear(0.5f);
            }
            else
            {
                FrontGoodie.gameObject.SetActive(false);
                BackGoodie.gameObject.SetActive(false);
            }
        }

        void PlayFootstep(float volume = 1f)
        {
            AudioSource.PlayClipAtPoint(Footsteps[footstepIdx], this.gameObject.transform.position, volume);
            // Cycles through Footsteps in order and wraps to the first.
            if(++footstepIdx >= Footsteps.Length)
            {
                footstepIdx = 0;
            }
        }

        void StepFrontAnim()
        {
            // Triggers and footsteps fire only from the idle states. The figure moves on every
            // call, while sound follows the animation loop.
            if(FrontAnim.IsPlaying("Front Meter Loop A Idle"))
            {
                FrontAnim.SetTrigger("Play A");
                PlayFootstep();
            }
            else if (FrontAnim.IsPlaying("Front Meter Loop B Idle"))
            {
                FrontAnim.SetTrigger("Play B");
                PlayFootstep();
            }

            FrontAnim.transform.TranslatePosition(frontStepWidth, 0f, 0f);

            if (!FrontGoodie.Collected)
            {
                // The front goodie is collected when the figure reaches or passes its marker
                // toward decreasing x. The back check uses increasing x.
                if (FrontAnim.transform.position.x <= FrontCollectChest.transform.position.x)
                {
                    FrontGoodie.Collect();
                }
            }

            // After the 125th step, the back half takes over.
            if (++frontStepCount >= TOTAL_FRONT_STEPS)
            {
                doingFront = false;
                SetToFront(doingFront);
            }
        }

        void StepBackAnim()
        {
            if (BackAnim.IsPlaying("Back Meter Loop Idle"))
            {
                BackAnim.SetTrigger("Play A");
                PlayFootstep(0.5f);
            }

            BackAnim.transform.TranslatePosition(backStepWidth, 0f, 0f);

            if (!BackGoodie.Collected)
            {
                if (BackAnim.transform.position.x >= BackCollectChest.transform.position.x)
                {
                    BackGoodie.Collect();
                }
            }

            if (++backStepCount >= TOTAL_BACK_STEPS)
            {
                doingFront = true;
                SetToFront(doingFront);
                // Completing the back half is what brings new goodies.
                ShowChests(true);
            }
        }
        #endregion
    }
}
