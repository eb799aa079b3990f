/*
 * View for a strength chest with three ways to open it: peanut, heart or coins. Each one starts
 * the chest's open animation, shows either the item animator or the coin fountain, reports
 * OpenedChest to the strength logic and plays sounds. The two close methods hide both the item and
 * the fountain, with or without the closing animation.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBStrengthChest : GBMonoBehaviour
    {
        [SerializeField] private PBChestAnim chest;
	    public ParticleSystem CoinFountain;
		public Animator ItemAnim;

		public GameObject Peanut;
		public GameObject Heart;

		public AudioClip OpenChestSfx;
		public AudioClip OpenPeanutChestSfx;
		public AudioClip AnybodyWantAPeanutSfx;
		public AudioClip HoverSfx;
		public AudioClip CloseSfx;
		
		public void CloseChest() {
			chest.CloseChest();
			ItemAnim.gameObject.SetActive(false);
			CoinFountain.gameObject.SetActive(false);
		}
		
		public void CloseChestImmediately() {
			chest.CloseChestImmediately();
			ItemAnim.gameObject.SetActive(false);
			CoinFountain.gameObject.SetActive(false);
		}
		
		public void OpenChestWithPeanut() {
            chest.StartOpenChestAnim();
			ItemAnim.gameObject.SetActive(true);

			// Peanut and heart share one item animator, so the one not shown is switched off.
			Peanut.SetActive(true);
			Heart.SetActive(false);
            CoinFountain.gameObject.SetActive(false);

			PBStrengthGameLogic.Instance.OpenedChest();
			
			// The open clip plays only if one is assigned. The peanut line is delayed 1.5 s
			// through Invoke, which looks the method up by name, so renaming PlayPeanutClip breaks
			// it.
			if (OpenPeanutChestSfx != null) AudioSource.PlayClipAtPoint(OpenPeanutChestSfx, transform.position);
			Invoke("PlayPeanutClip", 1.5f);
			PlayHoverSfx();
		}
		
		public void OpenChestWithHeart() {
            chest.StartOpenChestAnim();
			ItemAnim.gameObject.SetActive(true);

			Peanut.SetActive(false);
			Heart.SetActive(true);
            CoinFountain.gameObject.SetActive(false);

            PBStrengthGameLogic.Instance.OpenedChest();
			if (OpenChestSfx != null) AudioSource.PlayClipAtPoint(OpenChestSfx, transform.position);
			PlayHoverSfx();
		}
		
		private void PlayHoverSfx() {
			AudioSource.PlayClipAtPoint(HoverSfx, transform.position);
		}
		
		private void PlayPeanutClip() {
			AudioSource.PlayClipAtPoint(AnybodyWantAPeanutSfx, transform.position);
		}
		
		
		/// <summary>
		/// Coins use the fountain instead of the item animator, with no hover sound.
		/// </summary>
		public void OpenChestWithCoins()    {
            chest.StartOpenChestAnim();
            ItemAnim.gameObject.SetActive(false);
            CoinFountain.gameObject.SetActive(true);
			
            PBStrengthGameLogic.Instance.OpenedChest();
			if (OpenChestSfx != null) AudioSource.PlayClipAtPoint(OpenChestSfx, transform.position);
		}
	}
}
