using UnityEngine;

namespace Rentavel {
/// <summary>
/// Plays a random clip whenever the particle count rises (Birth) or falls (otherwise), once per
/// particle changed since the last frame.
/// </summary>
public class GBParticleSoundPlayer : GBMonoBehaviour
{
	public GBParticleSoundPlayerType Type;
	public int MaxPerUpdate=10;  
	public AudioClip[] Sounds;
	public float Volume=1f;
	public GBRange SimultaneousDelay;
	
	private int particleCount;
	
	public void Update()
	{
		if( Sounds.Length == 0 ) return;
		
		int count = particleSystem.particleCount;
		// Negative or zero means no matching change this frame, so nothing plays.
		int diff = Type==GBParticleSoundPlayerType.Birth ? (count-particleCount) : (particleCount-count);
		// At most MaxPerUpdate sounds a frame.
		diff = Mathf.Min( diff, MaxPerUpdate );
		
		if( diff == 1 ) 
		{
			PlayNextSound();
		}
		else if( diff > 1 )
		{
			// With a positive max delay, simultaneous sounds are spread out by random Invoke
			// delays instead of stacking in one frame.
			bool b = SimultaneousDelay.max>0;
			for( int n=0; n<diff; n++ ) 
			{
				if( b ) 
				{
					Invoke( "PlayNextSound", SimultaneousDelay.Random() );
				}
				else
				{
					PlayNextSound();
				}
			}
		}
		
		// Always stored so the next frame compares against this one.
		particleCount = count;
	}
			
	private void PlayNextSound()
	{
		AudioSource.PlayClipAtPoint( Sounds.GetRandom(), transform.position, Volume );
	}
	
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void Reset()
	{
		if (EnforceRequiredComponent<ParticleSystem>()) return;
	}
} 
} // namespace
