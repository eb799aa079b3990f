/*
 * Plays a clip at its parent's position, or at the world origin when there is no parent. It
 * records when playback ends, so a clip that disallows overlap ignores Play until then.
 */
using UnityEngine;
using System;

namespace Rentavel
{
	/// <summary>
	/// Provides a way to play audio clips
	/// </summary>
	[Serializable]
	public class GBAudioClip
	{
		public AudioClip Clip;
		public bool AllowOverlap;
		public GameObject Parent;
		/// <summary>
		/// Starts at 0, so IsPlaying is false before the first Play.
		/// </summary>
		private float endTime = 0;

		public GBAudioClip(AudioClip clip, GameObject parent, bool allowOverlap = false)
		{
			Clip = clip;
			Parent = parent;
			AllowOverlap = allowOverlap;
		}

		public bool IsPlaying()
		{
			// Uses unscaled real time, so time-scale changes do not shift the end.
			return Time.realtimeSinceStartup < endTime;
		}

		public void Play()
		{
			if (Clip != null)
			{
				if (!AllowOverlap && IsPlaying()) return;
				
				Vector3 position = Parent != null ? Parent.transform.position : Vector3.zero;
				AudioSource.PlayClipAtPoint(Clip, position);
				endTime = Time.realtimeSinceStartup + Clip.length;
			}
		}
	}
}
