/*
 * Plays the assigned MaxDialog clip once at the world origin when PlayMaxDialogCallback runs.
 */
using UnityEngine;

namespace Rentavel
{
    public class PBStorePlayMaxDialog : GBMonoBehaviour
    {
        public AudioClip MaxDialog;

        private void PlayMaxDialogCallback()
        {
            AudioSource.PlayClipAtPoint(MaxDialog, Vector3.zero);
        }
    }
}
