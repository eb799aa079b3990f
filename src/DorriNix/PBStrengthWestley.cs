/*
 * Controls Westley in the strength game through Animator triggers. Game states and Fezzik call its
 * Play methods, which set his facing through the sign of the x scale, play a sound, and fire a
 * trigger. Methods that return GBWaitForAnimation let the caller yield until the named animation
 * state is reached. IsIdle and IsBeingPunched let other code poll the current state. Some methods
 * also update scoring through PBMetaGameLogic and PBStrengthGameLogic, and the two callback
 * methods forward to Fezzik's hugged and struggle animations.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{
    // Strength does not use a GUI controller script but plays Westley animations from the Gameplay State Scripts.
    public class PBStrengthWestley : GBMonoBehaviour 
    {
        /// <summary>
        /// Fetched in Awake. Every animation method and state query uses it, so none of them works
        /// before Awake has run.
        /// </summary>
        private Animator animator;
        
		public PBStrengthFezzik Fezzik;
		public AudioClip[] PunchedSound;
		public AudioClip AvoidPunchSound;
		public AudioClip RollSound;
		public AudioClip HugSound;
		public AudioClip LandOnGroundSound;
		public AudioClip[] FootstepsSound;
	
		public PBStrengthGameController Controller;
        
        /// <summary>
        /// The trigger strings must match Animator parameter names. The animation names below must
        /// match the state names that IsPlaying and the waits check.
        /// </summary>
        const string INTRO_TRIGGER          = "Intro";
        const string AVOID_TRIGGER          = "Avoid";
        const string HUG_TRIGGER            = "Hug";
        const string GET_PUNCHED_FULL_TRIGGER = "Get Punched Full";
        const string GET_PUNCHED_START_TRIGGER = "Get Punched Start";        
        const string GET_PUNCHED_END_TRIGGER = "Get Punched End";        
		const string START_ATTACK_TRIGGER 	= "Start Attack";
		const string END_ATTACK_TRIGGER 	= "End Attack";

		const string IDLE_ANIM_NAME         = "Wes Idle";
        const string HUG_ANIM_NAME          = "Wes Hug";
        const string AVOID_ANIM_NAME        = "Wes Avoid";
        const string START_ATTACK_ANIM_NAME = "Wes Attack";
        const string END_ATTACK_ANIM_NAME   = "Wes Attack End";
        const string GET_PUNCHED_FULL_ANIM_NAME = "Wes Get Punched Full";
        const string GET_PUNCHED_START_ANIM_NAME = "Wes Get Punched Start";
        const string GET_PUNCHED_END_ANIM_NAME = "Wes Get Punched End";

		private void Awake()
		{
            // Fetch the westley animator for later triggering of animations
            animator = GetComponent<Animator>();
		}
        
		public void FlipH()
		{
			// A scale of -1 on x mirrors Westley; NormalH sets it back to 1. Both set the whole
			// scale to these values.
			transform.SetScale(-1, 1, 1);
		}
		
		public void NormalH()
		{
            transform.SetScale(1, 1, 1);
		}
        
        public bool IsIdle()
        {
            return animator.IsPlaying(IDLE_ANIM_NAME);
        }

        public bool IsBeingPunched()
        {
            // True while any of the three punch states is playing; WaitForWestlyGetPunchedComplete
            // polls this.
            return animator.IsPlaying(GET_PUNCHED_FULL_ANIM_NAME) || animator.IsPlaying( GET_PUNCHED_START_ANIM_NAME ) || animator.IsPlaying( GET_PUNCHED_END_ANIM_NAME );
        }
        
        public void PlayIntro()
        {
            NormalH();
			StartAnim( INTRO_TRIGGER );
        }
        
        public GBWaitForAnimation PlayAvoidRight()
		{
            NormalH();
			// A dodge adds 1 to the base score before the animation starts. The right and left
			// dodges differ only in facing.
			PBMetaGameLogic.Instance.AddToBaseScore( 1 );
			AudioSource.PlayClipAtPoint( AvoidPunchSound, gameObject.transform.position );
            PBStrengthGameLogic.Instance.TryPlayMovieDialog( Controller );                    
			return StartAnimAndWait( AVOID_TRIGGER, AVOID_ANIM_NAME );
		}
        

        public GBWaitForAnimation PlayAvoidLeft()
		{
            FlipH();
			PBMetaGameLogic.Instance.AddToBaseScore( 1 );
			AudioSource.PlayClipAtPoint( AvoidPunchSound, gameObject.transform.position );
            PBStrengthGameLogic.Instance.TryPlayMovieDialog( Controller );
            
			return StartAnimAndWait( AVOID_TRIGGER, AVOID_ANIM_NAME );
		}
        
		public GBWaitForAnimation PlayHug()
		{
            NormalH();
			AudioSource.PlayClipAtPoint( HugSound, gameObject.transform.position );
			return StartAnimAndWait( HUG_TRIGGER, HUG_ANIM_NAME );
		}
	    
		public GBWaitForAnimation PlayStartAttack()
		{
            NormalH();
			// Starting an attack counts as a roll in the strength logic.
			PBStrengthGameLogic.Instance.PerformedRoll();
		    AudioSource.PlayClipAtPoint( RollSound, gameObject.transform.position );
			return StartAnimAndWait( START_ATTACK_TRIGGER, START_ATTACK_ANIM_NAME );
		}
		
		public GBWaitForAnimation PlayEndAttack()
		{
            NormalH();   
			return StartAnimAndWait( END_ATTACK_TRIGGER, END_ATTACK_ANIM_NAME );
		}
		
		public void PlayPunched()
		{  
			// Play punched animation on the weak state if the game is over
            if ( !Fezzik.LeftHandRaised )
            {
                FlipH();
            }
            else
            {
                NormalH();
            }

            // On game over only the start part plays, leaving Westley down until EndGetPunched
            // triggers the end part. Play calls it when the player continues. Otherwise the full
            // punch animation plays in one go.
            if( PBMetaGameLogic.Instance.GameOver )
            {
                StartAnim( GET_PUNCHED_START_TRIGGER );            
            }
            else
            {
                StartAnim( GET_PUNCHED_FULL_TRIGGER );
            }

			// A random clip from PunchedSound plays at Westley's position.
			AudioSource.PlayClipAtPoint( PunchedSound.GetRandom(), gameObject.transform.position );
		}

		public void PlayFootstepSound()
		{
			AudioSource.PlayClipAtPoint( FootstepsSound.GetRandom(), gameObject.transform.position );
		}

		public void PlayLandOnGroundSound()
		{
			AudioSource.PlayClipAtPoint( LandOnGroundSound, gameObject.transform.position );
		}
		
        public GBWaitForAnimation EndGetPunched()
        {
            if ( !Fezzik.LeftHandRaised )
            {
                FlipH();
            }
            else
            {
                NormalH();
            }
			

			return StartAnimAndWait( GET_PUNCHED_END_TRIGGER, GET_PUNCHED_END_ANIM_NAME );
		}

		private void StartAnim( string trigger )
		{
			animator.SetTrigger( trigger );
		}
		
		private GBWaitForAnimation StartAnimAndWait( string trigger, string stateName )
		{
			// Fires the trigger and returns an object the caller can yield on until stateName is
			// playing.
			return animator.SetTriggerAndWait( trigger, stateName );
		}
        
        public void TriggerFezzicHugCallback()
        {
            Fezzik.PlayHugged();
        }
        
        public void TriggerFezzicStruggleCallback()
        {
            Fezzik.PlayStartStruggle();
        }

        /// <summary>
        /// Yields one update at a time while any punch state plays. If none is playing, it finishes
        /// without waiting an update.
        /// </summary>
        public IEnumerator WaitForWestlyGetPunchedComplete()
        {
            while( IsBeingPunched() )
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }

            yield return GBYieldInstructions.ContinueImmediately;
        }

	}	
}
