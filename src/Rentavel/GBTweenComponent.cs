/*
 * Runs one tween per target on enable, or when Play is called, and reports each finish through
 * Completed. The tweens are built on the first Play, after an optional shuffle of targets, with
 * data derived from settings and offsets by target index, and later calls reuse them. They run
 * through a native coroutine runner created in Awake; disabling only detaches the completion
 * handler.
 */
using UnityEngine;
using System;

namespace Rentavel {
public class GBTweenComponent : GBMonoBehaviour, IGBCoroutineController
{	
	public GBTweenTargets targets = new GBTweenTargets();
	public GBTweenData settings = new GBTweenData();
	public GBTweenOffsets offsets = new GBTweenOffsets();
	public bool autoPlay = true;
	
	public event EventHandler<GBTweenEventArgs> Completed;

	private GBTween[] action;
	private IGBCoroutineController runner;
	
	private void Awake()
	{
		runner = new GBCoroutineControllerNative( this, gameObject, "Controller->"+gameObject.DeepName() );
	}
	
	private void OnEnable()
	{
		if( autoPlay ) Play();
	}
	
	public void Play()
	{
		if( action == null ) 
		{
			// The shuffle happens only here, so the target order is fixed after the first Play.
			targets.ShuffleIfNeeded();
			action = new GBTween[targets.Length];
			for( int n=0; n<targets.Length; n++ ) 
			{
				// Null targets get no tween and are skipped when starting.
				if( targets[n] != null )
				{
					action[n] = new GBTween( targets[n], new GBTweenData(settings,offsets,n) );
				}
			}
		}
		
		for( int n=0; n<action.Length; n++ ) 
		{
			if( action[n] != null )
			{
				// Removed before it is added, so playing again while enabled keeps one handler.
				action[n].Stopped -= OnCompleted;
				action[n].Stopped += OnCompleted;
				StartCoroutine( action[n] );
			}
		}
	}
	
	public void StartCoroutine( GBCoroutine coroutine ) 
	{
		runner.StartCoroutine( coroutine, GBCoroutineStartCycle.Update );
	}
	
	/// <summary>
	/// The sender and args.Action are both the tween that stopped.
	/// </summary>
	private void OnCompleted( object sender, EventArgs e ) 
	{
		if( Completed != null ) 
		{
			GBTweenEventArgs args = new GBTweenEventArgs();
			args.Action = (GBTween)sender;
			Completed( sender, args );
		}
	}
	
	private void OnDisable()
	{
		if( action == null ) return;
		
		for( int n=0; n<action.Length; n++ ) 
		{
			if( action[n] != null )
			{
				action[n].Stopped -= OnCompleted;
			}
		}
	}
} 
/// <summary>
/// Carries the tween whose stop raised Completed.
/// </summary>
public class GBTweenEventArgs : EventArgs
{
	public GBTween Action { get; set; }
} 
} // namespace
