/*
 * A particle system run as a pooled item. Checkout activates it, plays it with its child systems
 * and starts a watcher coroutine that returns it to the pool after one duration; returning it
 * deactivates it, stops it and cancels the watcher. A null watcher marks the item as pooled.
 */
using UnityEngine;
using System.Collections;

namespace Rentavel {
public class GBPooledParticleSystem : GBMonoBehaviour, IGBPooledItem
{
	private ParticleSystem Particles;
	private GBCoroutine Watcher;
	
	public void CheckoutFromPool()
	{
		TryInit();
		Particles.playOnAwake = false; // this ensures that it's already runnnig (e.g. has a valid render) when particles are activated from an object pool
		gameObject.ForceSetActive(true);
		Particles.Play(true);
				
		// Cancels any earlier watcher, so a repeated checkout leaves only one timer running.
		StopWatcher();
		Watcher = new GBCoroutine( WatchForStop );
		StartCoroutine( Watcher, GBCoroutineStartCycle.Update );
	}
	
	public void ReturnToPool()
	{
		TryInit();
		gameObject.SetActive( false );
		Particles.Stop();
		
		StopWatcher();
	}
	
	public bool IsPooled()
	{
		TryInit();
		return Watcher==null;
	}
	
	private void TryInit()
	{
		if( Particles == null ) 
		{
	    	Particles = GetComponent<ParticleSystem>();
		}
	}
	
	private IEnumerator WatchForStop()
	{
		yield return new GBWaitForSeconds( Particles.duration );
		ReturnToPool();
	}
	
	private void StopWatcher()
	{
		if( Watcher != null )
		{
			Watcher.Stop();
			Watcher=null;
		}
	}
}
} // namespace
