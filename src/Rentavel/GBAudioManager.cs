/*
 * Keeps global music and effects volumes in one lazily created instance. Each value is clamped to
 * 0–1, and its changed event fires only when the clamped value differs from the current one. Music
 * volume is only stored here for listeners to apply. Effects volume reads and writes the audio
 * listener's global volume directly.
 */
using UnityEngine;
using System;

namespace Rentavel
{
	/// <summary>
	/// Provides some global volume control
	/// </summary>
	public sealed class GBAudioManager
	{
		private static volatile GBAudioManager instance;

		public event EventHandler MusicVolumeChanged;
		public event EventHandler SfxVolumeChanged;

		private float _musicVolume = 1f;
		public float MusicVolume
		{
			get { return _musicVolume; }
			set { 

				// Range check
				if (value < 0f) value = 0f;
				// For example, setting 1.5 stores 1, and no event fires if 1 is already current.
				if (value > 1f) value = 1f;

				if (value != _musicVolume)
				{
					_musicVolume = value;
					if (MusicVolumeChanged != null)
						MusicVolumeChanged(this, EventArgs.Empty);
				}
			 }
		}
		
		public float SfxVolume
		{
			get { return AudioListener.volume; }
			set { 
				
				// Range check
				if (value < 0f) value = 0f;
				if (value > 1f) value = 1f;
				
				if (value != AudioListener.volume)
				{
					AudioListener.volume = value;
					if (SfxVolumeChanged != null)
						SfxVolumeChanged(this, EventArgs.Empty);
				}
			}
		}
		
		GBAudioManager()
		{
		}

		private static object syncRoot = new System.Object();

		public static GBAudioManager Instance
		{
			get 
			{
				if (instance == null) 
				{
					lock (syncRoot) 
					{
						if (instance == null) 
						{
							instance = new GBAudioManager();
						}
					}
				}
				
				return instance;
			}
		}
	}
}
