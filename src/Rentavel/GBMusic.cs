using Rentavel;
using UnityEngine;
using System.Diagnostics;

namespace Rentavel
{
	/// <summary>
	/// Class that works in tangent with the GBAudioManager to be able to change the volume and automatically
	/// synch the music volume.  Also, allows for muting options for when the audio source is silenced (essentially,
	/// you can pause it or stop it if it loses volume instead of playing it silent [stupid])
	/// </summary>
	public class GBMusic : GBMonoBehaviour
	{
		public AudioSource source;
		public GBMusicMuteAction muteAction;
		public bool playOnAwake = true;
		
		private bool isMuted;
		
		void Awake()
		{
			// Without a source there is nothing to set up; SetVolume then only unsubscribes.
			if(source == null) return;
			// Volume comes only from MusicVolume, and music keeps playing when the listener is
			// paused.
			source.ignoreListenerVolume = true;
			source.ignoreListenerPause = true;
			
			SetVolume();
			
			if(playOnAwake && !source.isPlaying)
			{
				source.Play();
			}
		}
		
		void OnEnable()
		{
			// Removing first keeps the handler from being added twice. Each enable subscribes
			// again after OnDisable, and picks up a volume changed meanwhile.
			GBAudioManager.Instance.MusicVolumeChanged -= VolumeChangeListener;
			GBAudioManager.Instance.MusicVolumeChanged += VolumeChangeListener;
			SetVolume();
		}
		
		void OnDisable()
		{
			GBAudioManager.Instance.MusicVolumeChanged -= VolumeChangeListener;
		}
		
		private void SetVolume()
		{
			// If source or the manager is missing, this unsubscribes when it can and leaves the
			// source untouched.
			if(source == null || GBAudioManager.Instance == null)
			{
				if(GBAudioManager.Instance != null)
					OnDisable();
				
				return;
			}
				
			source.volume = GBAudioManager.Instance.MusicVolume;
			// Handling mute actions
			if(source.volume == 0f && !isMuted)
			{
				// isMuted makes the mute action run once per drop to exactly zero. Repeated zero
				// updates do not call Stop or Pause again.
				isMuted = true;
				
				switch(muteAction)
				{
				case GBMusicMuteAction.Stop:
					source.Stop();
					break;
				case GBMusicMuteAction.Pause:
					source.Pause();
					break;
				}
			}
			// Play runs only when the source was muted with Stop or Pause.
			if(source.volume > 0f && isMuted)
			{
				isMuted = false;
				
				if(muteAction != GBMusicMuteAction.Continue)
				{
					source.Play();
				}
			}
		}
		
		private void VolumeChangeListener(object sender, System.EventArgs e)
		{
			SetVolume();
		}
		
		[Conditional("UNITY_EDITOR")]
		private void Reset()
		{
			if(EnforceOnePerGameObject()) return;
		}
	}
}
