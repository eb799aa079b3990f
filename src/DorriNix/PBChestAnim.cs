/*
 * Drives a treasure chest's open and close look by toggling the lid, inside and front objects in a
 * short two-step flipbook. The flipbook runs as a coroutine on the assigned Controller, because
 * this serializable class has no coroutine host of its own. CloseChestImmediately sets the closed
 * look without animation and is also the last step of the closing flipbook.
 */
using System.Collections;
using Rentavel;
using UnityEngine;

namespace DorriNix
{
    [System.Serializable]
	public class PBChestAnim
	{
        public GameObject Chest_Top_A;

		public GameObject Chest_Top_B;

        public GameObject Chest_Top_C;
        
        public GameObject Chest_Inside;

        public GameObject Chest_Front;

        public ParticleSystem MagicParticles;

        public GBMonoBehaviour Controller;

        public AudioClip CloseSfx;

        public void Awake()
        {
		}

        public void CloseChest()
        {
            StartCloseChestAnim();
        }

		public void CloseChestImmediately()
		{
			Chest_Top_A.SetActive(true);
			Chest_Top_B.SetActive(false);
			Chest_Top_C.SetActive(false);
			Chest_Inside.SetActive(false);
			Chest_Front.SetActive(true);    
			MagicParticles.gameObject.SetActive(false);
		}

		public void StartOpenChestAnim()
		{
			Controller.StartCoroutine( new GBCoroutine( OpenChestFlipbook ), GBCoroutineStartCycle.Update );
            // The magic particles turn on as the opening starts. In this class only
            // CloseChestImmediately turns them off again.
            MagicParticles.gameObject.SetActive(true);
		}

		IEnumerator OpenChestFlipbook()
		{

			Chest_Top_A.SetActive(false);
			Chest_Top_B.SetActive(true);
			Chest_Top_C.SetActive(false);
            Chest_Inside.SetActive(true);
            Chest_Front.SetActive(true);
			// 0.083333336 seconds is 1/12 of a second, so lid B shows for about that long before
			// lid C replaces it.
			yield return new GBWaitForSeconds( 0.083333336f );
			Chest_Top_B.SetActive(false);
            Chest_Top_C.SetActive(true);
        }


        void StartCloseChestAnim()
        {
            Controller.StartCoroutine( new GBCoroutine( CloseChestFlipbook ), GBCoroutineStartCycle.Update );
        }

        IEnumerator CloseChestFlipbook()
		{

			Chest_Top_A.SetActive(false);
			Chest_Top_B.SetActive(true);
			Chest_Top_C.SetActive(false);
            Chest_Inside.SetActive(true);
            Chest_Front.SetActive(true);
			yield return new GBWaitForSeconds( 0.083333336f );
            // Reusing the instant close here also hides the inside and turns off the particles
            // started by the opening.
            CloseChestImmediately();
            // The close sound plays only if a clip is assigned.
            if ( CloseSfx != null ) { AudioSource.PlayClipAtPoint( CloseSfx, Vector3.zero ); }
        }

    }
}
