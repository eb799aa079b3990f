/*
 * Drag-scrolls the interfaceGui transform along one axis with the mouse, then lets it coast and,
 * optionally, snap to an item slot. Press and release toggle touchHeld. While the button is held,
 * Update moves the content by each frame's pointer movement and stores that movement in lastSpeed.
 * After release, lastSpeed decays each frame until it falls to minSlideSpeed, and then the content
 * eases toward the item slot chosen from its position and that leftover speed. UpdateSlide clamps
 * every move between zero and the span from guiStart to guiEnd.
 */
using UnityEngine;

namespace Rentavel
{
    public class GuiSlideable : GBMonoBehaviour
    {
        #region Public Members

        public Transform interfaceGui;
        public Transform guiStart;
        public Transform guiItemSpacer;
        public Transform guiEnd;

        /// <summary>
        /// Added to lengthLimit on the scroll axis to extend or shorten the far clamp in
        /// UpdateSlide.
        /// </summary>
        public int LengthLimitOffset;

        public bool hasSnap = false;

        public bool verticalScroll = true;

        public float scrollSpeed = 1f;
        public float slideSpeed = 10f;
        public float snapSpeed = 10f;
        /// <summary>
        /// Distance between item slots: GetSelectedIndex divides by it and GetSnap multiplies by
        /// it.
        /// </summary>
        public float itemDelta = 100f;
        public float minSlideSpeed = 10f;
        /// <summary>
        /// Fraction of half an item by which the swipe direction biases the chosen index; 0 ignores
        /// direction, and 1 shifts it by a full half item.
        /// </summary>
        public float snapFudgeFactor = 0.5f;

        /// <summary>
        /// Scales both the coasting decay and the snap easing rates in Update.
        /// </summary>
        public float slowDownFactor = 1f;

        #endregion

        #region Private Members

        private bool touchHeld = false;

        private Vector3 originalPosition = Vector3.zero;
        private Vector3 lastPosition = Vector3.zero;
        /// <summary>
        /// Movement of the last drag frame, in local units per frame, which becomes the coasting
        /// velocity after release.
        /// </summary>
        private Vector3 lastSpeed = Vector3.zero;

        private Vector3 lengthLimit = Vector3.zero;

        #endregion

        #region Event Handling

        void Awake()
        {
            // Captured once so OnEnable can put the content back at its starting place each time.
            originalPosition = interfaceGui.localPosition;
        }

        void OnEnable()
        {
            interfaceGui.localPosition = originalPosition;
            // Cleared so each enable starts from rest rather than mid-drag.
            touchHeld = false;
        }

        private Vector3 UpdateLastPosition()
        {
            // Using me instead of Input.GetTouch(0).
            Vector3 tempPos = GetCamera().ScreenToWorldPoint(Input.mousePosition);

            // Don't allow setting position outside the touch panel's collider trigger.
            if (Physics2D.Raycast(tempPos, -Vector2.up).collider != null)
            {
                // A point is accepted only when a downward 2D raycast from it hits a collider.
                // Otherwise the old point is kept, so a pointer off the panel adds zero movement
                // that frame.
                return tempPos;
            }

            // Previous position is unchanged.
            return lastPosition;
        }
        //-------------------------------------------------------------------------
        void OnMouseDown()
        {
            // Seeding lastPosition here keeps the first drag frame from jumping by the distance
            // the pointer moved since the last drag.
            lastPosition = UpdateLastPosition();
            touchHeld = true;
        }
        //-------------------------------------------------------------------------
        void OnMouseUp()
        {
            // Releasing hands control to the coasting branch of Update, with lastSpeed as it
            // stands.
            touchHeld = false;
        }
        //-------------------------------------------------------------------------
        public int GetSelectedIndex(float swipeDir = 0)
        {
            // Only the sign of swipeDir is kept, so any speed gives the same bias as 1 or -1.
            if (swipeDir < 0) { swipeDir = -1; }
            if (swipeDir > 0) { swipeDir = 1; }

            Vector3 delta = originalPosition - interfaceGui.localPosition;
            int index;
            if (verticalScroll)
            {
                // The sign is flipped because vertical items lie at positive y (see GetSnap).
                // Example: itemDelta 100, fudge 0.5, swiping up, scrolled up 30: (30+25)/100
                // rounds to 1 where 0.3 alone gives 0.
                index = Mathf.RoundToInt((-delta.y + ((swipeDir * (itemDelta * 0.5f)) * snapFudgeFactor)) / itemDelta);
            }
            else
            {
                // Horizontal items lie at negative x, so the swipe sign is flipped. With itemDelta
                // 100, fudge 0.5, content moved left by 30 and leftward speed, (30 + 25) / 100 =
                // 0.55 rounds to 1.
                index = Mathf.RoundToInt((delta.x + ((-swipeDir * (itemDelta * 0.5f)) * snapFudgeFactor)) / itemDelta);
            }

            return index;
        }

        private Vector3 GetSnap()
        {
            if (verticalScroll)
            {
                // The leftover speed on the scroll axis sets the swipe direction, so the snap
                // leans toward the item the content was moving to.
                return GetSnap(GetSelectedIndex(lastSpeed.y));
            }

            return GetSnap(GetSelectedIndex(lastSpeed.x));
        }

        private Vector3 GetSnap(int itemIdx)
        {
            Vector3 snap = Vector3.zero;

            if (verticalScroll)
            {
                snap.y = itemDelta * itemIdx;
            }
            else
            {
                // Example: index 2 with itemDelta 100 gives x = -200, inside UpdateSlide's
                // negative horizontal range.
                snap.x = -(itemDelta * itemIdx);
            }

            return snap;
        }

        private void SetLengthLimit()
        {
            if (verticalScroll)
            {
                // Span between the end markers, scaled on the scroll axis; only the y part is used
                // for vertical scrolling and only the x part for horizontal.
                lengthLimit = (guiStart.localPosition - guiEnd.localPosition) * interfaceGui.gameObject.transform.localScale.y;
            }
            else
            {
                lengthLimit = (guiStart.localPosition - guiEnd.localPosition) * interfaceGui.gameObject.transform.localScale.x;
            }
        }

        public void SetToIndex(int i)
        {
            Vector3 snap = GetSnap(i);

            Vector3 t = interfaceGui.localPosition;
            if (verticalScroll)
            {
                t.y = snap.y;
            }
            else
            {
                t.x = snap.x;
            }

            interfaceGui.localPosition = t;
            // The limit is refreshed before the clamp, so the jump is bounded by the current span.
            SetLengthLimit();
            // A zero move only runs the clamp, keeping an out-of-range index within bounds.
            UpdateSlide(Vector3.zero);
        }

        //-------------------------------------------------------------------------
        void Update()
        {
            // Recomputed every frame, so changes to the markers or scale take effect without any
            // call.
            SetLengthLimit();

            if (!touchHeld)
            {
                // Move slowly and then stop.
                if (Vector3.Distance(lastSpeed, Vector3.zero) > minSlideSpeed)
                {
                    // Lerps toward zero by deltaTime * slideSpeed * slowDownFactor. With 10, 1 and
                    // a 0.016 frame, the speed loses 16% each frame; Unity clamps that factor at
                    // 1, so a long frame stops it at once.
                    lastSpeed = Vector3.Lerp(lastSpeed, Vector3.zero, Time.deltaTime * slideSpeed * slowDownFactor);
                    UpdateSlide(lastSpeed);
                }
                else if (hasSnap)
                {
                    // Snap it.
                    Vector3 snap = GetSnap();
                    // Eases toward the snap rather than setting it, closing a share of the gap
                    // each frame. lastSpeed is left below the threshold and keeps steering the
                    // index choice.
                    interfaceGui.localPosition = Vector3.Lerp(interfaceGui.localPosition, snap, Time.deltaTime * snapSpeed * slowDownFactor);
                }
            }
            else
            {
                // Find where the touch found.
                Vector3 newPosition = UpdateLastPosition();

                // Move it.
                Vector3 diff = (lastPosition - newPosition) * (-scrollSpeed);

                // diff equals (new - old) * scrollSpeed, so the content follows the pointer; a
                // scrollSpeed of 2 moves it twice as far.
                if (verticalScroll)
                {
                    // Move vertically only.
                    diff.x = diff.z = 0;
                }
                else
                {
                    // Horizontal Scroll only.
                    diff.y = diff.z = 0;
                }
                
                // The last frame's movement becomes the coasting speed once the button is
                // released.
                lastSpeed = diff;
                UpdateSlide(diff);

                // Updated after the move, so the next frame measures only new motion.
                lastPosition = newPosition;
            }
        }

        private void UpdateSlide(Vector3 speed)
        {
            // Adjust it.
            Vector3 t = interfaceGui.localPosition;
            t += speed;

            if (verticalScroll)
            {
                // Vertical content ranges from 0 up to lengthLimit.y + LengthLimitOffset.
                if (t.y <= 0)
                {
                    t.y = 0;
                }

                if (t.y > lengthLimit.y + LengthLimitOffset)
                {
                    t.y = lengthLimit.y + LengthLimitOffset;
                }
            }
            else
            {
                // Horizontal content ranges from lengthLimit.x + LengthLimitOffset up to 0; with a
                // limit of -800 and offset 0, x stays within -800 to 0.
                if (t.x > 0)
                {
                    t.x = 0;
                }

                if (t.x < lengthLimit.x + LengthLimitOffset)
                {
                    t.x = lengthLimit.x + LengthLimitOffset;
                }
            }

            // Set it.
            interfaceGui.localPosition = t;
        }
        //-------------------------------------------------------------------------
        private Camera GetCamera()
        {
            // Uses the first entry of Camera.allCameras; with no enabled camera, the index throws.
            return Camera.allCameras[0];
        }
        #endregion

        #region Editor  support
        //-------------------------------------------------------------------------
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        void Reset()
        {
            // Editor-only hook that defers to the base EnforceOnePerGameObject check.
            if (base.EnforceOnePerGameObject()) { return; }
        }
        //-------------------------------------------------------------------------
        #endregion
    }
}
