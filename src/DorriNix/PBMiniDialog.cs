/*
 * Base for small pop-up dialogs that slide a background panel and fade a black backdrop together,
 * using one coroutine group per animation. AnimateOn calls the subclass Activate hook, then shows
 * and lays out the dialog. AnimateOff calls Deactivate first, and the dialog object is switched
 * off only when the hide group reports it has stopped. AnimatingOff is true from the start of a
 * hide until that point.
 */
using System;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public abstract class PBMiniDialog : GBMessageReceiver
	{
		protected const float animateOnDuration = 0.25f;
		
		private const float overshoot = 1.7f;
		private const float targetY = 350.0f;

		public GameObject black;
		public GameObject background;

		private Vector3 startLoc;

		public bool AnimatingOff {get; private set;}
		
		private GBCoroutineGroup animGroup;

		protected PBMiniDialog() {}

		void Awake()
		{
			// The resting panel position is read once here, and every animation resets the panel
			// to it first, so an interrupted tween never shifts it.
			startLoc = background.transform.position;
		}

		public GBCoroutine AnimateOn(IGBCoroutineController controller)
		{
			Activate(controller);

			GBGameObjectExtension.SetActive(this.gameObject, true);
			GBLayoutUtils.RunLayouts(this.gameObject);
			
			background.transform.position = startLoc;

			GBTween backTween = new GBTween(background);
			backTween.Settings.direction = GBTweenDirection.From;
			backTween.Settings.type = GBTweenType.Position;
			backTween.Settings.easeType = GBEaseType.BackEaseOut;
			backTween.Settings.optParam1 = overshoot;
			backTween.Settings.duration = animateOnDuration;
			backTween.Settings.skipFrames = 1;
			backTween.Settings.relative = false;
			// Not relative: the panel comes from the absolute point (0, 350, 0) to its rest
			// position over 0.25 s, overshooting with a factor of 1.7.
			backTween.Settings.targetValue = new Vector3(0.0f, targetY, 0.0f);
			backTween.UseRealTime = true;

			GBTween fadeTween = GBTween.FadeIn(black, animateOnDuration, GBEaseType.QuadEaseIn);
			// Both show tweens skip one frame; the hide tweens do not.
			fadeTween.Settings.skipFrames = 1;
			fadeTween.UseRealTime = true;

			// Any running show or hide is stopped so two groups never drive the same objects. A
			// hide cut short this way does not hide the dialog that is showing again.
			if(animGroup != null)
			{
				animGroup.Stopped -= AnimationOffFinished;
				animGroup.Stop();
			}
			AnimatingOff = false;

			animGroup = new GBCoroutineGroup(fadeTween, backTween);
			return controller.StartCoroutine(animGroup);
		}

		public GBCoroutine AnimateOff(IGBCoroutineController controller)
		{
			AnimatingOff = true;
			Deactivate();

			if(animGroup != null)
			{
				animGroup.Stop();
			}

			background.transform.position = startLoc;

			// animate the background
			GBTween backTween = new GBTween(background);
			// The hide tween runs the reverse path, from rest to (0, 350, 0), easing in.
			backTween.Settings.direction = GBTweenDirection.To;
			backTween.Settings.type = GBTweenType.Position;
			backTween.Settings.easeType = GBEaseType.BackEaseIn;
			backTween.Settings.optParam1 = overshoot;
			backTween.Settings.duration = animateOnDuration;
			backTween.Settings.relative = false;
			backTween.Settings.targetValue = new Vector3(0.0f, targetY, 0.0f);
			backTween.UseRealTime = true;

			// fade the bg out
			GBTween fadeTween = GBTween.FadeOut(black, animateOnDuration, GBEaseType.QuadEaseIn);
			fadeTween.UseRealTime = true;

			if(animGroup != null)
			{
				animGroup.Stop();
			}

			animGroup = new GBCoroutineGroup(fadeTween, backTween);
			// Only the hide group gets this handler, which unsubscribes itself, turns off the
			// object and clears AnimatingOff.
			animGroup.Stopped += AnimationOffFinished;
			return controller.StartCoroutine(animGroup);
		}

		private void AnimationOffFinished(object sender, EventArgs args)
		{
			GBCoroutineGroup c = (GBCoroutineGroup)sender;
			c.Stopped -= AnimationOffFinished;
			
			this.gameObject.SetActive(false);

			AnimatingOff = false;
		}

		protected abstract void Activate(IGBCoroutineController controller);
		protected abstract void Deactivate();
	}
}
