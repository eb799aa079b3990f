/*
 * Base for the cliff game's states: it keeps the cliff controller typed for subclasses and offers
 * one helper that rewinds both intro animators. Reset and NewGame call the helper paused, so the
 * intro is set up but frozen at speed 0. GameIntro calls it unpaused, which also plays the intro
 * sounds.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
	public abstract class PBCliffState : PBGameState
	{
		public PBCliffState(PBCliffGameController controller) : base(controller)
		{
			Controller = controller;
		}

		public PBCliffGameController Controller { get; private set; }

		public void ResetIntroAnims(bool paused)
		{
			Controller.WestlyIntroAnimator.gameObject.SetActive(true);
			Controller.WestlyIntroAnimator.speed = paused ? 0f : 1f;
			Controller.WestlyIntroAnimator.SetTrigger("Start_Intro");
			Controller.BoatIntroAnimator.gameObject.SetActive(true);
			Controller.BoatIntroAnimator.SetTrigger("Start_Intro");
			Controller.BoatIntroAnimator.speed = paused ? 0f : 1f;
			
			if(!paused)
			{
				AudioSource.PlayClipAtPoint(Controller.IntroSfx, Controller.BoatIntroAnimator.transform.position);

	            // IntroClip is optional and only plays when set, while IntroSfx is played
	            // unconditionally.
	            if (Controller.IntroClip) 
	            {
	                AudioSource.PlayClipAtPoint(Controller.IntroClip, Controller.BoatIntroAnimator.transform.position);
	            }
		    }
		}
	}

}
