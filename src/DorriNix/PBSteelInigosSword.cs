using Rentavel;
using System;
using System.Collections;
using UnityEngine;

namespace DorriNix
{
    /// <summary>
    /// Sword that takes several hits and bounces upward after each one.
    /// </summary>
    public class PBSteelInigosSword : PBSteelSword
    {
        #region Class Methods
        public override int GetStartingHitPoints()
        {
            return 5;
        }

        /// <summary>
        /// Each hit counts as a meter step (PBSteelSword steps it), so one such sword can advance
        /// the meter up to five times.
        /// </summary>
        public override bool UserSwiped(Vector2 hitPos, int swipeID, PBSteelGameController controller)
        {
            if (base.UserSwiped(hitPos, swipeID, controller))
            {
                SetHitRotation();
                // Keeps horizontal speed and replaces vertical speed with an upward 200 to 300.
                Velocity = new Vector2(Velocity.x, new GBRange(200f, 300f).Random());

                return true;
            }

            return false;
        }

        public override IEnumerator SwipeDestroyAction()
        {
            PBSteelGameLogic.Instance.SlashedInigoSword();
            yield return new GBCoroutine(SwordDestroyAnim);
        }
        #endregion
    }
}
