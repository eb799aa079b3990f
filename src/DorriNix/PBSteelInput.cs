/*
 * Reads one touch each frame, or the mouse when no touch is down, and turns its movement into
 * slashes on enemies. StartInput runs InputAction as a coroutine on the controller. Each frame
 * that coroutine converts the screen point to world space, moves a trail there, and looks for
 * colliders tagged PBEnemy along the segment from the previous point and in a circle at the
 * current point. Every enemy found gets UserSwiped with a swipe id, which changes whenever the
 * horizontal direction reverses; each new id also plays the next swoosh. Slots with no input in a
 * frame are cleared, so lifting the finger ends the swipe.
 */
using Rentavel;
using PigeonCoopToolkit.Effects.Trails;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace DorriNix
{
    public class PBSteelInput
    {
        #region Constants
        /// <summary>
        /// Sizes every per-touch array. With 1, extra fingers are ignored and index 0 is the only
        /// slot used.
        /// </summary>
        private const int MAX_TOUCH_COUNT = 1;
        /// <summary>
        /// World-space radius of the circle test around the current point.
        /// </summary>
        private const float CIRCLE_CAST_RADIUS = 10f;
        #endregion

        #region Private Variables
        private GBCoroutine Runner;
        private PBSteelGameController Controller;
        private int nextSwooshIndex = 0;
        /// <summary>
        /// While set, InputAction keeps looping but reads no input. Trails and per-touch state stay
        /// as they were.
        /// </summary>
        private bool Paused = false;

        /// <summary>
        /// Vector3.zero here means "no previous point". A touch whose world point is exactly zero
        /// is read the same way.
        /// </summary>
        private Vector3[] prevTouchWorldPos = new Vector3[MAX_TOUCH_COUNT];
        private Vector3[] touchScreenPos = new Vector3[MAX_TOUCH_COUNT];
        /// <summary>
        /// Sign of the last non-zero horizontal movement per touch. It is compared each frame to
        /// detect a reversal.
        /// </summary>
        private float[] prevSwipeXDir = new float[MAX_TOUCH_COUNT];
        /// <summary>
        /// 0 means the touch has no swipe yet. Ids come from nextSwipeID, which starts at 1 and
        /// only grows.
        /// </summary>
        private int[] swipeId = new int[MAX_TOUCH_COUNT];
        int nextSwipeID = 1;
        #endregion

        #region Constructors
        public PBSteelInput(PBSteelGameController controller)
        {
            Controller = controller;
        }
        #endregion

        #region Public Functions
        public void StartInput()
        {
            // Stops any running loop first, so two loops never read input at the same time.
            StopInput();
            Runner = new GBCoroutine(InputAction);
            Controller.StartCoroutine(Runner, GBCoroutineStartCycle.Update);      
        }

        public void StopInput()
        {
            if(Runner != null)
            {
                Runner.Stop();
                Runner = null;
            }
        }

        public void PauseInput()
        {
            Paused = true;
        }

        public void ResumeInput()
        {
            Paused = false;
        }
        #endregion

        #region Private Functions
        void ClearAll()
        {
            ClearFromIndex(0);
        }

        /// <summary>
        /// Resets trails and per-touch state from startIndex upward. InputAction passes the active
        /// touch count, so 0 clears everything, and 1 stops only the trails from index 1 on.
        /// </summary>
        void ClearFromIndex(int startIndex)
        {
            for (int i = startIndex; i < Controller.Trails.Length; i++)
            {
                Controller.Trails[i].Emit = false;
            }

            for (int i = startIndex; i < prevTouchWorldPos.Length; i++)
            {
                prevTouchWorldPos[i] = Vector3.zero;
            }

            for (int i = startIndex; i < prevSwipeXDir.Length; i++)
            {
                prevSwipeXDir[i] = 0f;
            }

            for (int i = startIndex; i < swipeId.Length; i++)
            {
                swipeId[i] = 0;
            }
        }

        IEnumerator InputAction()
        { 
            TrailRenderer_Base[] trails = Controller.Trails;
            // One result buffer shared by both casts. The NonAlloc calls store at most 25 hits per
            // cast.
            RaycastHit2D[] hits = new RaycastHit2D[25];
            List<PBSteelEnemyBase> hitEnemies = new List<PBSteelEnemyBase>();

            // Trail lifetimes as they were when input started. They are written back on every
            // frame a trail emits.
            float[] lifetimes = new float[trails.Length];
            for (int i = 0; i < lifetimes.Length; i++)
            {
                lifetimes[i] = trails[i].TrailData.Lifetime;
            }

            while (true)
            {
                if (Paused)
                {
                    yield return GBYieldInstructions.ContinueUpdate;
                    continue;
                }

                int touchCount = UnityEngine.Input.touchCount;
                if (touchCount > MAX_TOUCH_COUNT)
                {
                    touchCount = MAX_TOUCH_COUNT;
                }

                if(touchCount <= 0)
                {
                    // Mouse fallback: Fire1 held or just pressed counts as one touch at the mouse
                    // position.
                    if (GBInput.Instance.GetButton(GBInputTypes.Fire1, true) || GBInput.Instance.GetButtonDown(GBInputTypes.Fire1, true))
                    {
                        touchCount = 1;
                        touchScreenPos[0] = UnityEngine.Input.mousePosition;
                    }
                }
                else
                {
                	for (int i = 0; i < touchCount; i++)
                	{
                		touchScreenPos[i] = UnityEngine.Input.touches[i].position;
                	}
                }             

                for (int i = 0; i < touchCount; i++)
                {
                    Vector3 touchWorldPos = Camera.main.ScreenToWorldPoint(touchScreenPos[i]);
                    // Trail i follows touch i, so there must be at least touchCount trails.
                    trails[i].Emit = true;
                    trails[i].TrailData.Lifetime = lifetimes[i];
                    trails[i].transform.SetPositionXY(touchWorldPos);

                    hitEnemies.Clear();

                    // The first frame of a touch only records the point. Hits need a segment, so
                    // nothing is slashed until the second frame.
                    if (prevTouchWorldPos[i] == Vector3.zero)
                    {
                        prevTouchWorldPos[i] = touchWorldPos;
                    }
                    else
                    {
                        Vector3 swipeRay = touchWorldPos - prevTouchWorldPos[i];
                        float xDir = swipeRay.x;
                        // A reversal needs non-zero movement now and an opposite stored sign.
                        // Purely vertical frames neither reverse nor overwrite the stored sign.
                        // Example: stored +3 and current -2 give a reversal.
                        bool switchedDir = (xDir != 0f) && ((xDir < 0f && prevSwipeXDir[i] > 0f) || (xDir > 0f && prevSwipeXDir[i] < 0f));
                        if (xDir != 0f)
                        {
                            prevSwipeXDir[i] = xDir;
                        }

                        // A new swipe starts on a reversal, or on the first moving frame after the
                        // slot was cleared.
                        if (switchedDir || swipeId[i] == 0)
                        {
                            swipeId[i] = nextSwipeID++;

                            if (Controller.Swooshes.Length > 0)
                            {
                                // The index advances before playing, so starting from 0 with three
                                // clips the order is 1, 2, 0.
                                if(++nextSwooshIndex >= Controller.Swooshes.Length)
                                {
                                    nextSwooshIndex = 0;
                                }
                                AudioSource.PlayClipAtPoint(Controller.Swooshes[nextSwooshIndex], prevTouchWorldPos[i]);
                            }
                        }

                        // The segment catches enemies the finger crossed between frames, even on
                        // fast moves.
                        int hitCount = Physics2D.LinecastNonAlloc(prevTouchWorldPos[i], touchWorldPos, hits);
                        for (int j = 0; j < hitCount; j++)
                        {
                            if (hits[j].transform.gameObject.tag == "PBEnemy")
                            {
                                PBSteelEnemyBase enemy = hits[j].transform.gameObject.GetComponent<PBSteelEnemyBase>();
                                hitEnemies.Add(enemy);
                            }
                        }

                        // A zero direction turns this into an overlap test around the current
                        // point.
                        hitCount = Physics2D.CircleCastNonAlloc(touchWorldPos, CIRCLE_CAST_RADIUS, Vector2.zero, hits);
                        for (int j = 0; j < hitCount; j++)
                        {
                            if (hits[j].transform.gameObject.tag == "PBEnemy")
                            {
                                PBSteelEnemyBase enemy = hits[j].transform.gameObject.GetComponent<PBSteelEnemyBase>();
                                // Enemies already added from the segment test are not added again.
                                if (!hitEnemies.Contains(enemy))
                                {
                                    hitEnemies.Add(enemy);
                                }
                            }
                        }

                        for (int j = 0; j < hitEnemies.Count; j++)
                        {
                            hitEnemies[j].UserSwiped(touchWorldPos, swipeId[i], Controller);
                        }

                        // Updated only after the hit tests, so the next frame's segment starts
                        // here.
                        prevTouchWorldPos[i] = touchWorldPos;
                    }
                }
                // Slots at or above touchCount had no input, so their trails stop and their state
                // resets. The next touch in such a slot starts fresh and gets a new swipe id.
                ClearFromIndex(touchCount);
                yield return GBYieldInstructions.ContinueUpdate;
            }
        }
        #endregion
    }
}
