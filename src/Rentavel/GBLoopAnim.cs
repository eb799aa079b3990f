/*
 * Replays an Animator trigger forever: each pass waits a random time from _startDelay, then sets a
 * random playback speed from _speed and fires _animationTrigger.
 */
using Rentavel;
using UnityEngine;
using System.Diagnostics;
using System.Collections;

namespace Rentavel
{
	public class GBLoopAnim : GBMonoBehaviour
	{
		public string _animationTrigger;
		
		[SerializeField]
		[HideInInspector]
		private Animator _animator;
		
		public GBRange _startDelay = new GBRange(1f,10f);
		public GBRange _speed = new GBRange(1f,1f);
		
		void Start()
		{
			StartCoroutine(Run());
		}
		
		private IEnumerator Run()
		{
			while(true)
			{
				yield return new WaitForSeconds(_startDelay.Random());
				
				_animator.speed = _speed.Random();
				_animator.SetTrigger(_animationTrigger);
			}
		}
		
		[Conditional("UNITY_EDITOR")]
		private void Reset()
		{
			if(EnforceOnePerGameObject()) return;
			if(EnforceRequiredComponent<Animator>()) return;
			// _animator is filled only here, when the component is added or reset in the editor.
			_animator = GetComponent<Animator>();
		}
	}
}
