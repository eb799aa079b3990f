using UnityEngine;
using Rentavel;

namespace DorriNix
{
	/// <summary>
	/// Menu button whose press and release scale tweens are built in code rather than taken from
	/// the base class defaults.
	/// </summary>
	public class PBButton : GBTweenButton
	{
		public PBButton() {}

		protected override void Awake()
		{
			base.Awake();

			SetTweens();

			// Toggle buttons start in the Up visual state; for a toggle that tween scales to zero,
			// so an unset toggle is hidden.
			if(IsToggle)
			{
				SetVisualsImmediately(GBButton.ButtonState.Up);
			}
		}

		private void SetTweens()
		{
			// Push buttons squash to 80% wide and 90% tall on press, then bounce back to full size
			// on release.
			if(IsToggle == false)
			{
				downTween = new GBTweenData();
				downTween.direction = GBTweenDirection.To;
				downTween.type = GBTweenType.Scale;
				downTween.duration = 0.1f;
				downTween.easeType = GBEaseType.CircEaseIn;
				downTween.targetValue = new Vector3(0.8f,0.9f,0.9f);

				upTween = new GBTweenData();
				upTween.direction = GBTweenDirection.To;
				upTween.type = GBTweenType.Scale;
				upTween.duration = 0.4f;
				upTween.easeType = GBEaseType.BounceEaseOut;
				upTween.targetValue = new Vector3(1.0f,1.0f,1.0f);
			}
			else
			{
				// Toggle buttons invert the usual sense: Down grows to full size with an
				// overshoot, Up shrinks to nothing.
				downTween = new GBTweenData();
				downTween.direction = GBTweenDirection.To;
				downTween.type = GBTweenType.Scale;
				downTween.duration = 0.5f;
				downTween.easeType = GBEaseType.BackEaseOut;
				downTween.optParam1 = 30.0f;
				downTween.targetValue = new Vector3(1.0f,1.0f,1.0f);

				upTween = new GBTweenData();
				upTween.direction = GBTweenDirection.To;
				upTween.type = GBTweenType.Scale;
				upTween.duration = 0.15f;
				upTween.easeType = GBEaseType.QuadEaseIn;
				upTween.targetValue = new Vector3(0.0f,0.0f,0.0f);
			}
		}

		/// <summary>
		/// Left empty so the editor's Reset cannot overwrite the tweens that SetTweens builds in
		/// Awake.
		/// </summary>
		protected override void Reset()
		{
			// NOTE: we leave this blank in this class to disable tween creation because the base class will reapply the default tween settings
			// so we need a way of turning that off.
		}
	}
}
