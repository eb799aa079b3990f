/*
 * Fires an Animator trigger again and again: after each random wait it picks a random playback
 * speed and sets the trigger, looping without end.
 */
using UnityEngine;
using System.Collections;
using System;
using Rentavel;

namespace DorriNix
{
	public class PBLoopAnim : GBMonoBehaviour
	{
		public string _animationTrigger;

		public GBRange _startDelay = new GBRange(1.0f, 10.0f);	// seconds
		public GBRange _speed = new GBRange(1.0f, 1.0f);		// 1.0f = normal, 0 = freeze
		
		/// <summary>
		/// Filled in by the editor-only Reset and serialized, not looked up at run time.
		/// </summary>
		[SerializeField][HideInInspector]
		private Animator _animator;

		void Start()
		{
			StartCoroutine(Run());
		}
		
		private IEnumerator Run()
		{
			while(true)
			{
				// With the defaults, each wait is drawn from 1 to 10 seconds and the speed stays
				// 1.
				yield return new WaitForSeconds(_startDelay.Random());
				_animator.speed = _speed.Random();
				_animator.SetTrigger(_animationTrigger);
			}
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		void Reset()
		{
			if(EnforceOnePerGameObject())
			{
				return;
			}

			if(EnforceRequiredComponent<Animator>())
			{
				return;
			}

			_animator = GetComponent<Animator>();
		}
	}
}
