/*
 * Moves the player (Westly) each frame while Engaged. The fire button sets climbing or falling
 * speed, and device tilt sets sideways speed. After the move, Westly is clamped inside the limit
 * markers. The rope, the rope end and Fezzik are then moved along x so they keep the offsets they
 * had from Westly at Awake. Each engaged frame also adds to the time-based score.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBCliffInput : GBMonoBehaviour
    {
        public GameObject Westly, Fezzik, Rope, RopeEnd;
        PBCliffWestly WestlyLogic;
        public GameObject UpperLimit, LeftLimit, RightLimit, Fezzik_Chase_Limit;

        public float MinTilt = .005f, MaxTilt = 0.25f;

        /// <summary>
        /// Private speeds in units per second, not set from the inspector.
        /// </summary>
        float ClimbSpeed = 100, FallSpeed = 110, StrafeSpeed = 200;
        Vector2 Velocity;

        Vector3 LowerLimit;

        public bool Engaged;

        /// <summary>
        /// Measured in Awake from the scene layout, as x distances from Westly.
        /// </summary>
        float FezzikOffset;
        float RopeOffset, RopeEndOffset;

        void Awake()
        {
            FezzikOffset = Fezzik.transform.position.x - Westly.transform.position.x;
            RopeOffset = Rope.transform.position.x - Westly.transform.position.x;
            RopeEndOffset = RopeEnd.transform.position.x - Westly.transform.position.x;
            WestlyLogic = Westly.GetComponent<PBCliffWestly>();
        }

        /// <summary>
        /// Copies the marker's position at call time, so later moves of that object are not
        /// followed. Before the first call it is the zero vector.
        /// </summary>
        public void SetLowerLimit(GameObject obj)
        {
            LowerLimit = obj.transform.position;
        }

        #region Update

        void Update()
        {
            if (Engaged)
            {
                // Called only while Engaged, so score grows only during play.
                PBCliffGameLogic.Instance.TimeAlive(Time.deltaTime);

                // Climb or fall
                if (GBInput.Instance.GetButton(GBInputTypes.Fire1, true))
                {
                    Velocity.y = ClimbSpeed;

                    WestlyLogic.SetClimbSpeedFast();
                }
                else
                {
                    Velocity.y = -FallSpeed;

                    WestlyLogic.SetClimbSpeedNormal();
                }



                // Tilt size and sign are taken apart; zero tilt counts as positive.
                float milliGForce = Math.Abs(Input.acceleration.x);
                float dir = Input.acceleration.x<0 ? -1 : 1;

                // Strafe
                if (milliGForce >= MinTilt)
                {
                    if (milliGForce > MaxTilt)
                    {
                        milliGForce=MaxTilt;
                    }
                    // Example with 0.005 and 0.25: a tilt of 0.1 gives 0.1 / 0.245 ≈ 0.41, so
                    // about 82 units per second sideways.
                    float scaled = milliGForce / (MaxTilt - MinTilt);
                    Velocity.x = StrafeSpeed * scaled * dir;
                }

                Transform wT = Westly.transform;
                // Translate works in local space because no Space is given.
                wT.Translate(Velocity * Time.deltaTime);


                // Both upper clamps run, so the effective ceiling is the lower of the Fezzik chase
                // limit and UpperLimit.
                if (wT.position.y > Fezzik_Chase_Limit.transform.position.y)
                {
                    Vector3 newPosition = wT.position;
                    newPosition.y = Fezzik_Chase_Limit.transform.position.y;
                    wT.position = newPosition;
                }

                if (wT.position.y > UpperLimit.transform.position.y)
                {
                    Vector3 newPosition = wT.position;
                    newPosition.y = UpperLimit.transform.position.y;
                    wT.position = newPosition;
                }

                // This runs after the upper clamps, so if LowerLimit sits above them, it wins.
                if (wT.position.y < LowerLimit.y)
                {
                    Vector3 newPosition = wT.position;
                    newPosition.y = LowerLimit.y;
                    wT.position = newPosition;
                }

                if (wT.position.x < LeftLimit.transform.position.x)
                {
                    Vector3 newPosition = wT.position;
                    newPosition.x = LeftLimit.transform.position.x;
                    wT.position = newPosition;
                }
                if (wT.position.x > RightLimit.transform.position.x)
                {
                    Vector3 newPosition = wT.position;
                    newPosition.x = RightLimit.transform.position.x;
                    wT.position = newPosition;
                }

                // Update some tweaks
                Vector3 newRopePosition = Rope.transform.position;
                // Only x changes; the rope keeps its own y and z.
                newRopePosition.x = wT.position.x + RopeOffset;
                Rope.transform.position = newRopePosition;

                Vector3 newRopeEndPosition = RopeEnd.transform.position;
                newRopeEndPosition.x = wT.position.x + RopeEndOffset;
                RopeEnd.transform.position = newRopeEndPosition;

                // Fezzik's x must track to Westly's
                Vector3 newFezzikPosition=Fezzik.transform.position;
                newFezzikPosition.x = wT.position.x + FezzikOffset;
                Fezzik.transform.position = newFezzikPosition;
            }
        }
        #endregion Update

        #region Reset
        [Conditional("UNITY_EDITOR")]
        void Reset()
        {
            if (EnforceOnePerGameObject()) return;
        }
        #endregion Reset
    }
}
