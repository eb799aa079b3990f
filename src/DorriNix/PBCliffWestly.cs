/*
 * Player character on the cliff, which owns the animator speed, the hit colliders and the climb
 * sounds. An enemy touching the hit colliders costs one heart and triggers the hit animation. It
 * also disables those colliders for PostHitInvincibleTime seconds. Collectables touching the
 * collection collider are collected. Pause and Resume freeze and restore the animator and the
 * invincibility timer. AnimatingHit stays true until HitAnimationComplete or Restart is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Rentavel;

namespace DorriNix
{

	public class PBCliffWestly : GBMessageReceiver
	{
        const string CLIMB = "Climb";
        const string HIT = "Hit";
	

        const float CLIMB_ANIM_PAUSE = 0f;
        const float CLIMB_ANIM_NORMAL = 1f;
        const float CLIMB_ANIM_FAST = 1.5f;

		public GameObject HitCollidersObject;
		public GameObject CollectionColliderObject;
		
		public AudioClip DamagedSound;
		public AudioClip[] ClimbSfx;
	
		/// <summary>
		/// Set on a hit and cleared by HitAnimationComplete or Restart; Play waits on it before
		/// freezing at game over.
		/// </summary>
		public bool AnimatingHit { get; private set; }

		private List<AudioClip> ClimbSfxPool = new List<AudioClip>();

		private Animator Animator;
		private Vector3 StartPos;

		private GBCoroutine PostHitTimer;
		public float PostHitInvincibleTime = 1f;
		
		/// <summary>
		/// Animator speed saved by Pause and restored by Resume, so a fast climb stays fast across
		/// a pause.
		/// </summary>
		private float PrePauseClimbSpeed;

		void Awake()
		{
			Animator = GetComponent<Animator>();
			// Start position is cached once; Restart returns here but takes y from the scroller's
			// climb placement.
			StartPos = transform.position;

			SetVulnerable();
			AnimatingHit = false;
		}

		public void Restart(PBCliffScroller scroller)
		{
			transform.position = StartPos;
			Vector3 position = transform.position;
			position.y = scroller.WestlyClimbPlacement.transform.position.y;
			transform.position = position;

			Animator.speed = CLIMB_ANIM_NORMAL;

			AnimatingHit = false;
			SetVulnerable();
		}

	    public void HitAnimationComplete()
	    {
	        AnimatingHit = false;
	    }

	    public void Pause()
	    {
		    PrePauseClimbSpeed = Animator.speed;
		    Animator.speed = CLIMB_ANIM_PAUSE;
		    PauseInvincibleTimer();
	    }

	    public void Resume()
	    {
		    Animator.speed = PrePauseClimbSpeed;
		    // Resume always restarts the invincibility timer at full length, even if it had
		    // already run out, so Westly is briefly unhittable after every resume.
		    StartInvincibleTimer();
	    }

	    void StartInvincibleTimer()
	    {
		    // A running timer is stopped first, so only the newest timer re-enables the colliders.
		    if(PostHitTimer != null)
		    {
			    PostHitTimer.Stop();
		    }

		    HitCollidersObject.SetActive(false);

		    PostHitTimer = new GBCoroutine(InvincibleTimer);
		    StartCoroutine(PostHitTimer, GBCoroutineStartCycle.Update);
	    }

	    void PauseInvincibleTimer()
	    {
		    if(PostHitTimer != null && PostHitTimer.Running())
		    {
			    PostHitTimer.Pause();
		    }
	    }

		void SetVulnerable()
		{
			HitCollidersObject.SetActive(true);
		}

		IEnumerator InvincibleTimer()
		{
			yield return new GBWaitForSeconds(PostHitInvincibleTime);

			SetVulnerable();
		}

		public void StartClimbSfxCallback()
		{
			// ClimbSfxPool is refilled from ClimbSfx and shuffled only when it is empty; each call
			// then plays the clip taken by PopLast.
			if(ClimbSfxPool.Count == 0)
			{
				ClimbSfxPool.AddRange(ClimbSfx);
				ClimbSfxPool.Shuffle();
			}
			
			AudioSource.PlayClipAtPoint(ClimbSfxPool.PopLast(), transform.position);
		}

		public override void ReceiveTriggerEnter2D(Collider2D collider, GameObject sender)
		{
			// The collider that reported decides the outcome: collectables count only on the
			// collection collider, and enemies only on the hit colliders.
			if(collider.tag == PBCollectable.TAG && sender == CollectionColliderObject)
			{
				PBCollectable collectable = collider.GetComponent<PBCollectable>();
				collectable.Collect();
			}
			else if(collider.tag == PBEnemy.TAG && sender == HitCollidersObject)
			{
				PBEnemy enemy = collider.GetComponent<PBEnemy>();
				enemy.MarkHitHero();

				GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.DecreaseHearts(1);
				Animator.SetTrigger(HIT);
				AnimatingHit = true;

				// Disables the hit colliders right after a hit, so no enemy can hit again until
				// the timer ends.
				StartInvincibleTimer();
            
				AudioSource.PlayClipAtPoint(DamagedSound, gameObject.transform.position);
			}
		}

	    public void Climb()
	    {
		    Animator.SetTrigger(CLIMB);
	    }
	    
	    public void SetClimbSpeedFast()
	    {
		    Animator.speed = CLIMB_ANIM_FAST;
	    }
	    
	    public void SetClimbSpeedNormal()
	    {
		    Animator.speed = CLIMB_ANIM_NORMAL;
	    }
	}

}
