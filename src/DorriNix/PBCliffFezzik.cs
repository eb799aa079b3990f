/*
 * Moves the Fezzik object up and down between two scene markers, with its animation and a looping
 * climb sound kept in step. Enter starts a downward climb that ends at OnScreenLimit and switches
 * to Hold. Exit starts an upward climb that ends at OffScreenLimit and calls Stop. Update does
 * this movement each frame, but only while EnableMovement is set. Pause and resume freeze and
 * restart the animator and the sound without touching State, so a climb carries on where it left
 * off.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBCliffFezzik : GBMonoBehaviour
    {

        public GameObject Anim;

        /// <summary>
        /// Cached from Anim in Awake; speed 0 freezes the animation and 1 plays it.
        /// </summary>
        Animator Animator;
            
        public GameObject OnScreenLimit, OffScreenLimit;

        public AudioSource ClimbSfx;

        /// <summary>
        /// True only when PauseClimbSfx actually paused a playing sound, so ResumeClimbSfx does not
        /// start a sound that was silent at pause time.
        /// </summary>
        bool DidPauseSound;
        
        /// <summary>
        /// Units per second along local y, used for both Enter (down) and Exit (up).
        /// </summary>
        public float ClimbSpeed = 100;

        public PBCliffGameController Controller;

        /// <summary>
        /// Update moves the object only in Enter and Exit; Hold and Stop leave it where it is.
        /// </summary>
        PBFezzikState State = PBFezzikState.Stop;
        public enum PBFezzikState
        {
            Stop,
            Hold,
            Exit,
            Enter
        }

        Vector3 StartPos;

        /// <summary>
        /// Stop also clears it, and GameResumed sets it again whatever State is, which is harmless
        /// because Stop and Hold never move.
        /// </summary>
        bool EnableMovement; // used for pausing

        #region Awake
        void Awake()
        {
            Animator = Anim.GetComponent<Animator>();
            // Captured once, so ResetPosition always returns to the position the object had at
            // Awake.
            StartPos = this.transform.position;
        }

        /// <summary>
        /// Restores position and silences the sound but leaves State and EnableMovement as they
        /// were.
        /// </summary>
        public void ResetPosition()
        {
            this.transform.position = StartPos;
            StopClimbSfx();
        }
        #endregion

        #region Actions
        public void Stop()
        {
            Animator.speed = 0;
            State = PBFezzikState.Stop;
            StopClimbSfx();
            EnableMovement = false;
        }

        /// <summary>
        /// State is kept, so GameResumed continues the same climb.
        /// </summary>
        public void GamePaused()
        {
            Animator.speed = 0;
            PauseClimbSfx();
            EnableMovement = false;
        }

        public void GameResumed()
        {
            Animator.speed  = 1;
            ResumeClimbSfx();
            EnableMovement = true;
        }

        /// <summary>
        /// Hold leaves the climb sound as it is, so a sound started by Enter keeps looping.
        /// </summary>
        public void Hold()
        {
            Animator.speed = 1;
            State = PBFezzikState.Hold;
            EnableMovement = true;
        }

        /// <summary>
        /// StartClimbSfx skips Play if the sound is already playing, so repeated Enter or Exit
        /// calls do not restart it.
        /// </summary>
        public void Enter()
        {
            Animator.speed = 1;
            State = PBFezzikState.Enter;
            StartClimbSfx();
            EnableMovement = true;
        }

        public void Exit()
        {
            Animator.speed = 1;
            State = PBFezzikState.Exit;
            StartClimbSfx();
            EnableMovement = true;
        }
        #endregion

        void StartClimbSfx()
        {
            if (!ClimbSfx.isPlaying)
            {
                ClimbSfx.loop = true;
                ClimbSfx.Play();
            }
        }

        void StopClimbSfx()
        {
            ClimbSfx.Stop();
        }

        void PauseClimbSfx()
        {
            if (ClimbSfx.isPlaying)
            {
                ClimbSfx.Pause();
                DidPauseSound = true;
            }
            else
            {
                DidPauseSound = false;
            }
        }

        /// <summary>
        /// If nothing was playing at pause time, resume stays silent.
        /// </summary>
        void ResumeClimbSfx()
        {
            if (DidPauseSound)
            {
                ClimbSfx.Play();
            }
        }

        #region Update

        void Update()
        {
            if (EnableMovement)
            {
                if (State == PBFezzikState.Exit)
                {
                    // Climbs upward, for example 100 × 0.02 s = 2 units in one frame.
                    this.transform.Translate(0, ClimbSpeed*Time.deltaTime, 0);

                    // The last step can overshoot the marker, so y is snapped back to it before
                    // Stop halts the animation, the sound and the movement.
                    if (this.transform.position.y > OffScreenLimit.transform.position.y)
                    {
                        Vector3 newPosition = this.transform.position;
                        // put exactly at limit from here
                        newPosition.y = OffScreenLimit.transform.position.y;
                        this.transform.position = newPosition;
                        Stop();
                    }
                }
                else if (State == PBFezzikState.Enter)
                {
                    // Enter descends at the same speed until it passes OnScreenLimit.
                    this.transform.Translate(0, -ClimbSpeed * Time.deltaTime, 0);

                    if (this.transform.position.y < OnScreenLimit.transform.position.y)
                    {
                        // put exactly at limit from here
                        Vector3 newPosition = this.transform.position;
                        newPosition.y = OnScreenLimit.transform.position.y;
                        this.transform.position = newPosition;
                        // Hold keeps the animation running at the marker without further movement.
                        Hold();
                    }
                }
            }
        }

        #endregion
    }
}
