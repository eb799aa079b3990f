/*
 * Slides a large dialog's root in from, and back out to, a fixed position. MoveOn rebuilds both
 * tweens, shows the root, runs an optional setup callback and starts the slide-in. MoveOff stops
 * that and starts the slide-out. SetInactive and Destroy stop both tweens, then hide or destroy
 * the root.
 */
using System;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	[System.Serializable]
	public class PBLargeDialog : GBMonoBehaviour
	{
		public GameObject root;
		
		private Vector3 startLoc;
		private GBTween tweenOn;
		private GBTween tweenOff;
		
		private bool first = true;
		
		public PBLargeDialog() {}
		
		private void CreateTweens()
		{
			// The resting position is captured on the first build only, so later builds reset to
			// it even if a tween was cut off mid-flight.
			if(first)
			{
				first = false;
				startLoc = root.transform.position;
			}

			StopTweens();

			root.transform.position = startLoc;

			GBTweenData data = new GBTweenData();
			data.direction = GBTweenDirection.From;
			data.type = GBTweenType.Position;
			data.easeType = GBEaseType.BackEaseOut;
			data.startDelay = 0.5f;
			data.duration = 0.5f;
			data.optParam1 = 0.75f;
			data.skipFrames = 1;
			data.relative = false;
			// Both tweens use the absolute point (0, 468, 0): tweenOn comes from it after a 0.5 s
			// delay, and tweenOff is then changed to go to it at once with a stronger overshoot of
			// 1.7.
			tweenOn = new GBTween(null, data, new Vector3(0.0f, 468.0f, 0.0f));
			
			tweenOff = new GBTween(null, data, new Vector3(0.0f, 468.0f, 0.0f));
			tweenOff.Settings.direction = GBTweenDirection.To;
			tweenOff.Settings.startDelay = 0.0f;
			tweenOff.Settings.easeType = GBEaseType.BackEaseIn;
			tweenOff.Settings.optParam1 = 1.7f;
		}
		
		private void StopTweens()
		{
			if(tweenOn != null)
			{
				tweenOn.Stop();
			}

			if(tweenOff != null)
			{
				tweenOff.Stop();
			}
		}

		public void PrepForDisplay()
		{
			GBGameObjectExtension.SetActive(root, true);
			GBLayoutUtils.RunLayouts(root);
			root.SetActive(false);
		}
		
		public virtual GBCoroutine MoveOn(IGBCoroutineController controller, Action configDelegate = null)
		{
			CreateTweens();
			root.SetActive(true);

			if(configDelegate != null)
			{
				configDelegate();
			}

			tweenOn.Target = root;
			return controller.StartCoroutine(tweenOn);
		}
		
		public GBCoroutine MoveOff(IGBCoroutineController controller)
		{
			// tweenOn is only assigned in CreateTweens, so MoveOff relies on MoveOn having run
			// first.
			tweenOn.Stop();
			
			tweenOff.Target = root;
			return controller.StartCoroutine(tweenOff);
		}
		
		public void SetInactive()
		{
			StopTweens();
			root.SetActive(false);
		}

		public void Destroy()
		{
			SetInactive();
			GameObject.Destroy(root);
		}
	}
}
