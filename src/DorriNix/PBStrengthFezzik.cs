/*
 * Drives the Fezzik character's Animator through named triggers, and answers questions about its
 * state by checking animation names on layer 0. Other code calls the raise, punch and struggle
 * methods and waits on the returned animations. Animation events call back into the public
 * callbacks, which flip the sprite, trigger Westley's punched reaction and manage the still intro
 * body. A flag set by the intro and by the end of a round is used on the first idle frame to hide
 * the still body and recentre the character.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public class PBStrengthFezzik : GBMonoBehaviour
	{
		public PBStrengthWestley Westly;
		public AudioClip IntroRockSound;
		public AudioClip PunchSwooshSound;
		public AudioClip[] GruntSounds;
		// Animator Transitions
		private const string INTRO_TRIGGER = "Intro";
		private const string IDLE_TRIGGER = "Idle";
		private const string RAISE_FIST_TRIGGER = "Raise Fist";
		private const string PUNCH_TRIGGER = "Do Punch";
		private const string MISSED_PUNCH_TRIGGER = "Do Missed Punch";
		private const string HUGGED_TRIGGER = "Hugged";
		private const string BOTH_ARMS_UP_TRIGGER = "Both Arms Up";
		private const string START_STRUGGLE_TRIGGER = "Start Struggle";
		private const string END_STRUGGLE_TRIGGER = "End Struggle";
		private const string END_STRUGGLE_ROUND_OVER_TRIGGER = "End Struggle (Round Over)";
		// Animation Names
		private const string IDLE_ANIM_NAME = "Fezzik Idle";
		private const string PUNCH_START_ANIM_NAME = "Fezzik Raise Fist";
		private const string PUNCH_ANIM_NAME = "Fezzik Punch";
		private const string MISSED_PUNCH_ANIM_NAME = "Fezzik Missed Punch";
		private const string OPEN_FOR_ATTACK_ANIM_NAME = "Fezzic Both Arms Up";
		private const string STRUGGLE_LOOP_ANIM_NAME = "Fezzic Struggle Loop";
		private Animator animator;
		
		// Body Still (needed for intro rock on too)
		public GameObject IntroBody;
		public Animator IntroRock;
		public Animator IntroBlink;
		/// <summary>
		/// Set when the intro finishes or a round ends, and cleared on the next first idle frame
		/// after it has hidden the still body.
		/// </summary>
		private bool disableFezzikBodyStillOnIdleStart;
		
		/// <summary>
		/// The intro and the end of a round place the character at this offset. The first idle
		/// frame afterwards moves it back to zero.
		/// </summary>
		private static Vector3 FEZZIK_ARM_POSITION = new Vector3(-94.4f, 12.1f, 0f);
		private static Vector3 FEZZIK_CENTERED = Vector3.zero;

		/// <summary>
		/// Set by RaiseLeftHand and RaiseRightHand, and read by the two IsStartingPunchWith checks.
		/// </summary>
		public bool LeftHandRaised { get; private set; }
		
		#region Unity Callbacks
		private void Awake() {
			animator = GetComponent<Animator>();
		}
		#endregion
		
		#region AnimationEvent Callbacks
		/// <summary>
		/// A right-hand raise mirrors the sprite on x, so one raise-fist animation serves both
		/// hands. NormalH undoes the mirroring.
		/// </summary>
		public void FlipH() {
			transform.SetScale(-1f, 1f, 1f);
		}
		
		public void NormalH() {
			transform.SetScale(1f, 1f, 1f);
		}
		
		public void IntroFinishedCallback() {
            disableFezzikBodyStillOnIdleStart = true;
			PlayIdle();
		}

        /// <summary>
        /// Called from the idle animation. It acts only once after the intro or a round end, then
        /// clears the flag.
        /// </summary>
        public void IdleFrame1Callback()
        {
            if (disableFezzikBodyStillOnIdleStart)
            {
                disableFezzikBodyStillOnIdleStart = false;
                IntroBodyStillDisable();
                transform.localPosition = FEZZIK_CENTERED;
            }
        }
		
		/// <summary>
		/// The animation event times Westley's punched reaction to the moment the punch lands.
		/// </summary>
		public void TriggerPunchedWestleyCallback() {
			Westly.PlayPunched();
		}
		
		public void EndRoundCallback() {
			// Returns to the arm position and shows the still body without the rock or blink, then
			// arms the flag so the next idle start recentres the character.
			transform.localPosition = FEZZIK_ARM_POSITION;
            disableFezzikBodyStillOnIdleStart = true;
            IntroBodyStillEnable(false);
		}
		#endregion
		
		#region Waiting Anim (intro rock and body still)
		public void ResetAnimCallback() {
			IntroBodyStillEnable(false);
		}
		
		private void IntroBodyStillEnable(bool includeRockAndBlink) {
			IntroBody.SetActive(true);
			IntroRock.gameObject.SetActive(includeRockAndBlink);
			IntroBlink.gameObject.SetActive(includeRockAndBlink);
		}
		
		private void IntroBodyStillDisable() {
			IntroBody.SetActive(false);
			IntroRock.gameObject.SetActive(false);
			IntroBlink.gameObject.SetActive(false);
		}
		#endregion
		
		public void ResetFezzikOnNewGame() {
			NormalH();
		}
		
		#region Properties
		public bool IsOpenForAttack() {
			// Checks the state on layer 0 only.
			return animator.IsPlaying(OPEN_FOR_ATTACK_ANIM_NAME, 0);
		}
		
		public bool IsStartingPunch() {
			return animator.IsPlaying(PUNCH_START_ANIM_NAME, 0);
		}
		
		/// <summary>
		/// True only while the raise-fist animation is playing and the last raise was the left
		/// hand.
		/// </summary>
		public bool IsStartingPunchWithLeft() {
			return IsStartingPunch() && LeftHandRaised;
		}
		
		public bool IsStartingPunchWithRight() {
			return IsStartingPunch() && !LeftHandRaised;
		}
		
		public bool IsStruggling() {
			return animator.IsPlaying(STRUGGLE_LOOP_ANIM_NAME, 0);
		}
		
		public bool IsIdle() {
			return animator.IsPlaying(IDLE_ANIM_NAME, 0);
		}
		
		public int GetLoopCount() {
			return animator.GetLoopCount(0);
		}
		#endregion
		
		#region Animation Start
		public void PlayIntro() {
			transform.localPosition = FEZZIK_ARM_POSITION;
			IntroBodyStillEnable(true);
			IntroRock.SetTrigger(INTRO_TRIGGER);
			IntroBlink.SetTrigger(INTRO_TRIGGER);
			StartAnim(INTRO_TRIGGER);
			// Invoked by name 1.33 s after the intro starts, so renaming PlayIntroRockSound breaks
			// it.
			Invoke("PlayIntroRockSound", 1.33f);
		}
		
		private void PlayIntroRockSound() {
			AudioSource.PlayClipAtPoint(IntroRockSound, gameObject.transform.position);
		}
		
		public void PlayIdle() {			
			StartAnim(IDLE_TRIGGER);
		}
		
		public GBWaitForAnimation RaiseRandomHand() {
			// A draw above 50 out of 0–100 picks the left hand, so each hand is raised about half
			// the time.
			if(Random.Range(0f, 100f) > 50f) {
				return RaiseLeftHand();
			}
			
			return RaiseRightHand();
		}
		
		public GBWaitForAnimation RaiseLeftHand() {
			NormalH();
			LeftHandRaised = true;
			return StartAnimAndWait(RAISE_FIST_TRIGGER, PUNCH_START_ANIM_NAME);
		}
		
		public GBWaitForAnimation RaiseRightHand() {
			FlipH();
			LeftHandRaised = false;
			return StartAnimAndWait(RAISE_FIST_TRIGGER, PUNCH_START_ANIM_NAME);
		}
		
		public GBWaitForAnimation PlayPunch(PBStrengthGameController controller) {
			// The heart is taken away as the punch starts, before its animation plays.
			PBMetaGameLogic.Instance.DecreaseHearts(1);
			AudioSource.PlayClipAtPoint(PunchSwooshSound, gameObject.transform.position);
			return StartAnimAndWait(PUNCH_TRIGGER, PUNCH_ANIM_NAME);
		}

		public GBWaitForAnimation PlayMissedPunch()
		{
			// Records the dodged punch before the missed-punch animation starts.
			PBStrengthGameLogic.Instance.AvoidedPunch();
			AudioSource.PlayClipAtPoint(PunchSwooshSound, gameObject.transform.position);
			return StartAnimAndWait(MISSED_PUNCH_TRIGGER, MISSED_PUNCH_ANIM_NAME);
		}
		
		public void PlayHugged() {
			NormalH();
			StartAnim(HUGGED_TRIGGER);
		}
		
		public void PlayBothArmsUp() {
			NormalH();
			StartAnim(BOTH_ARMS_UP_TRIGGER);
		}
		
		public void PlayStartStruggle() {
			NormalH();
			StartAnim(START_STRUGGLE_TRIGGER);
			// The grunt plays 0.25 s into the struggle. GetRandom picks one clip from GruntSounds.
			Invoke("PlayStruggleGrunt", 0.25f);
		}
		
		private void PlayStruggleGrunt() {
			AudioSource.PlayClipAtPoint(GruntSounds.GetRandom(), gameObject.transform.position);
		}
		
		public void PlayEndStruggle() {
			NormalH();
			StartAnim(END_STRUGGLE_TRIGGER);
		}
		
		public void PlayEndStruggleRoundOver() {
			NormalH();
			StartAnim(END_STRUGGLE_ROUND_OVER_TRIGGER);
		}
		
		private void StartAnim(string trigger) {
			animator.SetTrigger(trigger);
		}
		
		/// <summary>
		/// Returns the waitable from SetTriggerAndWait, so callers can yield until the named
		/// animation has played.
		/// </summary>
		private GBWaitForAnimation StartAnimAndWait(string trigger, string animName) {
			return animator.SetTriggerAndWait(trigger, animName);
		}
		#endregion
	}
}
