/*
 * A pooled spark effect. An item counts as pooled exactly when its object is inactive: checkout
 * activates it and return deactivates it. StartFlash sets its local XY position and forces it
 * active.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    public class PBSteelSpark : GBMonoBehaviour, IGBPooledItem
    {
        public void StartFlash(Vector2 pos)
        {
            transform.SetPositionXY(pos, Space.Self);
            gameObject.ForceSetActive(true);
        }

        #region IGBPooledItem
        public void CheckoutFromPool() {
            gameObject.SetActive(true);
        }
        
        public void ReturnToPool() {
            gameObject.SetActive(false);
        }
        
        public bool IsPooled() {
            return !gameObject.activeSelf;
        }
        #endregion
    }
}
