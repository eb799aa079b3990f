/*
 * Plays a sound at this object's position when called: the heart-vanish clip if the heart is
 * active, otherwise the peanut-vanish clip.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBSfxTrigger : GBMonoBehaviour
	{
		public AudioClip heartVanishSfx;
		public AudioClip peanutVanishSfx;
	
	    public GameObject heart;
	    public GameObject peanut;
	
		public void PlaySfxCallback() {
			if(heart.activeSelf) {
				AudioSource.PlayClipAtPoint(heartVanishSfx, transform.position);
			}
			else {
				AudioSource.PlayClipAtPoint(peanutVanishSfx, transform.position);
			}
		}
	}
}
