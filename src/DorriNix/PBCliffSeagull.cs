/*
 * Drives a seagull enemy that flies horizontally across the screen, can show an edge warning
 * first, and can steer toward Westly for a limited time. It must be spawned through the
 * six-argument ActivateSpawn, which resets seeking to zero ranges, so a bird only seeks if
 * SetSeeking is called again with nonzero ranges. The UpdateSpawn coroutine shows the warning,
 * waits, flies until the bird is on camera, then keeps flying while it is visible or still
 * seeking. After that it reports a dodge, waits out the trail and deactivates. Move handles
 * steering toward a locked target that is refreshed whenever LockTimer runs out.
 */
using UnityEngine;
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;
using Rentavel;

namespace DorriNix
{
	public class PBCliffSeagull : PBEnemy
	{
		Vector2 Velocity;
		Animator Animator;
		GBGenericPooledItem Warning;
		bool FlyLeft = true; //else fly right

		private float RotateTowardsWestlyTime { get; set; }
		private GBRange RotateTowardsWestlyRange { get; set; }
		private float RotateTowardsWestlyAcceleration { get; set; }
		private float RotateTowardsWestlyDelay { get; set; }
		private float RotateTowardsWestlyDuration { get; set; }
		private GBRange LockTimeRange { get; set; }

		//props from unity
		public GBGenericObjectPool WarningSprites;
		public AudioClip[] WarningSounds;
		/// <summary>
		/// Static, so all seagulls share it. It is incremented before use, so with three clips
		/// successive warnings play 1, 2, 0, 1, and so on.
		/// </summary>
		public static int nextWarningSoundIdx = 0;
		public AudioClip JetTrailSound;
		public GameObject Westly;

		GBAspectSelector Aspect;

		bool ShowWarning;
		float WarningDelay; 
		Trail JetTrail;
		float RotateToTimer;
		/// <summary>
		/// Time spent moving since spawn; seeking ends once it passes the delay plus the duration.
		/// </summary>
		float SeekDurationTimer;
		/// <summary>
		/// Counts down while steering; when it drops below zero, the target is re-locked to
		/// Westly's current position.
		/// </summary>
		float LockTimer;
		float AnimationSpeed;
		Vector3 LockTarget;
		bool FirstLockAquired;

		protected override void Awake()
		{
			base.Awake();

			Animator = GetComponent<Animator>();
			JetTrail = GetComponentInChildren<Trail>();
		}

		public void ActivateSpawn (GBSpawnPoint point, float speed, bool showWarning, float warningDelay, GBSpawnWave wave, bool playWarningSfx = true)
		{
			base.ActivateSpawn (point, wave);
			ShowWarning = showWarning;
			WarningDelay = warningDelay;
			RotateToTimer = 0;
			SeekDurationTimer = 0;
			// all seagulls reset to 0 rotation values
			GBRange NoRotationMinMax = new GBRange (0, 0);
			SetSeeking(NoRotationMinMax, NoRotationMinMax, NoRotationMinMax, NoRotationMinMax, NoRotationMinMax, NoRotationMinMax);
			FirstLockAquired = false;

			Animator.Play("Seagull Fly", -1, new GBRange (0, 1).Random());

			// Faster birds animate more slowly, within 0.75 to 2. For example, speed 100 gives
			// 1.25, speed 250 gives 0.5 which is raised to 0.75, and speed 50 gives 2.5 which is
			// lowered to 2.
			AnimationSpeed = 125f/speed;
			if (AnimationSpeed < .75f)
			{
				AnimationSpeed = .75f;
			}

			if (AnimationSpeed > 2f)
			{
				AnimationSpeed = 2f;
			}

			Animator.speed = AnimationSpeed;
			
			if(ShowWarning)
			{
				if (++nextWarningSoundIdx >= WarningSounds.Length)
				{
					nextWarningSoundIdx = 0;
				}

				// The index advances even when the sound is suppressed.
				if (playWarningSfx) {
					AudioSource.PlayClipAtPoint(WarningSounds[nextWarningSoundIdx], gameObject.transform.position);
				}
			}

			if (Aspect == null) {
				Aspect = FindObjectOfType (typeof(GBAspectSelector)) as GBAspectSelector;
			}

			// Spawn points right of x 0 fly left. Birds flying right are mirrored by negating
			// scale x; a pooled bird starts from its original scale, which the base ActivateSpawn
			// puts back.
			FlyLeft = point.transform.position.x > 0;
			Velocity = new Vector2 (speed, 0);

			if (FlyLeft) {
				Velocity.x *= -1;
			} else {
				//just flip it
				Vector3 scale = gameObject.transform.localScale;
				scale.x *= -1;
				gameObject.transform.localScale = scale;
			}
		}
		
		/// <summary>
		/// The rotate-speed and lock-time ranges are kept and re-rolled on every lock.
		/// Acceleration, delay and duration are rolled once here, and the starting z rotation is
		/// applied immediately.
		/// </summary>
		public void SetSeeking(GBRange rotateSpeed, GBRange acceleration, GBRange delay, GBRange duration, GBRange startRotation, GBRange lockTime)
		{
			RotateTowardsWestlyRange = rotateSpeed;
			RotateTowardsWestlyAcceleration = acceleration.Random();
			RotateTowardsWestlyDelay = delay.Random();
			RotateTowardsWestlyDuration = duration.Random();
			LockTimeRange = lockTime;

			transform.Rotate (new Vector3 (0, 0, startRotation.RandomNegate()));

			AcquireLockOnWestly();
		}

		void AcquireLockOnWestly ()
		{
			// Re-rolling RotateTowardsWestlyTime also undoes the shrinkage applied by acceleration
			// in Move.
			RotateTowardsWestlyTime = RotateTowardsWestlyRange.Random();
			LockTimer = LockTimeRange.Random();
			LockTarget = Westly.transform.position;
		}

		public void EnableJetTrail(bool b)
		{
			JetTrail.Emit = b;
		}

		public override void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave)
		{
			// Callers must use the other overload, which supplies speed and the warning settings.
			throw new System.NotSupportedException("Use alternate ActivateSpawn method for seagulls.");
		}

		public override void DeactivateSpawn()
		{
			base.DeactivateSpawn();

			// A warning can still be checked out if the bird was deactivated before it came on
			// camera.
			if (Warning != null)
			{
				Warning.ReturnToPool();
				Warning = null;
			}
		}

		public override void PauseSpawn()
		{
			base.PauseSpawn();

			Animator.speed = 0;
		}

		public override void ResumeSpawn()
		{
			base.ResumeSpawn();

			Animator.speed = AnimationSpeed;
		}

		public override IEnumerator UpdateSpawn()
		{
			//Warnings happens before normal spawning
			if (ShowWarning)
			{
				Warning = WarningSprites.CheckoutPooledItem ();
				// The warning is parked off-screen until a frame has passed; then UpdateWarning
				// places it once, at the bird's height at that moment.
				Warning.transform.position = new Vector3 (-1000, -1000, Warning.transform.position.z);
				Warning.gameObject.SetActive (true);

				yield return GBYieldInstructions.ContinueEndOfFrame;

				UpdateWarning ();
			}

			yield return new GBWaitForSeconds (WarningDelay);

			//Wait for warning to get on camera
			while (!gameObject.IsVisibleInCamera (Camera.main))
			{
				Move ();

				// Reaching the far side of x 0 without ever being on camera deactivates the bird
				// and stops the coroutine.
				if ((FlyLeft && transform.position.x < 0) || (!FlyLeft && transform.position.x > 0))
				{
					DeactivateSpawn();
					yield return GBYieldInstructions.Stop;
				}

				yield return GBYieldInstructions.ContinueUpdate;
			}

			if (ShowWarning)
			{
				Warning.ReturnToPool();
				Warning = null;
			}

			if (JetTrail.Emit)
			{
				AudioSource.PlayClipAtPoint(JetTrailSound, transform.position);
			}

			// A seeker keeps flying even off-camera until its seek window expires.
			while (gameObject.IsVisibleInCamera(Camera.main) || (IsSeeker() && !SeekTimerExpired()))
			{
				Move();

				yield return GBYieldInstructions.ContinueUpdate;
			}

			if (!HitHero)
			{
				GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.AvoidedBird();
			}

			//If on the last loop before turning off the trail, let the trail
			//finish before deactivating. This is needed because the trail
			//is parented to the enemy gameobject.
			if(JetTrail.Emit)
			{
				Move();
				yield return new GBWaitForSeconds(JetTrail.TrailData.Lifetime);
			}
			
			DeactivateSpawn ();
			yield return GBYieldInstructions.Stop;
		}

		private bool SeekTimerExpired()
		{
			// For example, with a delay of 1 and a duration of 2, seeking expires once
			// SeekDurationTimer exceeds 3.
			return RotateTowardsWestlyDuration + RotateTowardsWestlyDelay < SeekDurationTimer;
		}

		private bool IsSeeker()
		{
			// Zero rotate ranges, or acceleration wearing the time down to zero, both end seeking.
			return RotateTowardsWestlyTime > 0;
		}

		private void Move()
		{
			// While paused the animator speed is 0, so the bird neither moves nor advances its
			// timers.
			if (Animator.speed != 0) {

				if (IsSeeker() && RotateTowardsWestlyTime + RotateTowardsWestlyDelay >= RotateToTimer && !SeekTimerExpired())
				{
					// The first steering frame re-locks, so the target is Westly's position when
					// steering begins rather than at spawn.
					if (!FirstLockAquired)
					{
						FirstLockAquired = true;
						AcquireLockOnWestly();
					}
					else
					{
						LockTimer -= Time.deltaTime;
						if (LockTimer < 0)
						{
							AcquireLockOnWestly();
						}
					}
				
					// During the delay only the timers advance and no rotation is applied.
					if (RotateTowardsWestlyDelay < RotateToTimer)
					{
						GBVector2FacingDirection naturalFacing = FlyLeft ? GBVector2FacingDirection.Left : GBVector2FacingDirection.Right;
						Quaternion newDirection = ((Vector2)transform.position).FaceObject((Vector2)LockTarget, naturalFacing);
						// The lerp factor grows from 0 after the delay and reaches 1 at the end of
						// the rotate time.
						transform.rotation = Quaternion.Lerp (transform.rotation, newDirection, (RotateToTimer - RotateTowardsWestlyDelay) / RotateTowardsWestlyTime);
					}
					
					RotateToTimer += Time.deltaTime;
					// Each frame shrinks the steering window. For example, a time of 2 with an
					// acceleration of 0.5 reaches 0 after about 4 seconds unless a re-lock rolls
					// it again.
					RotateTowardsWestlyTime -= RotateTowardsWestlyAcceleration * Time.deltaTime;
				}

				SeekDurationTimer += Time.deltaTime;
				// Translate works in local space, so the rotation applied above changes the flight
				// direction.
				gameObject.transform.Translate (Velocity * Time.deltaTime);
			}
		}
		
		void UpdateWarning()
		{
			Vector3 newPos = Warning.transform.position;
			newPos.y = gameObject.transform.position.y;

			float screenWidth = Aspect.ContentWidthUnits / 2;

			if (FlyLeft)
			{
				// The warning sits inside the edge the bird enters from, inset by its half-width
				// plus 5 units.
				newPos.x = screenWidth - Warning.gameObject.GetBounds ().extents.x - 5;
			}
			else
			{
				newPos.x = -screenWidth + Warning.gameObject.GetBounds ().extents.x + 5;
			}

			Warning.transform.position = newPos;
		}
	}
}
