// Stand-in for the TextFx text-effect plug-in: EffectManager keeps its text and plays a timed effect
// (AnimationDuration seconds of game time after the given delay), then runs the finish callback.
using System;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public string text = string.Empty;
	public float AnimationDuration = 1f;

	private float remaining = -1f;
	private Action finished;

	public void SetText(string text) { SetText(text, false); }

	public void SetText(string text, bool forceAllCopy) { this.text = text; }

	public void ResetAnimation()
	{
		remaining = -1f;
		finished = null;
	}

	public void PlayAnimation(float delay)
	{
		remaining = delay + AnimationDuration;
		finished = null;
	}

	public void PlayAnimation(Action onFinished)
	{
		remaining = AnimationDuration;
		finished = onFinished;
	}

	private void Update()
	{
		if (remaining < 0f) return;
		remaining -= Time.deltaTime;
		if (remaining >= 0f) return;
		Action done = finished;
		finished = null;
		if (done != null) done();
	}
}
