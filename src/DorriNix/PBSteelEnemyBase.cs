/*
 * Provides the shared behavior for enemies that are launched upward, fall under gravity, and are
 * hit by swipes. ActivateSpawn sets velocity, rotation, the spawn position and hit points.
 * UpdateSpawn then drives the life cycle. It moves the enemy until it becomes visible, keeps
 * moving it until its hit points run out or it falls back below its spawn height, runs the
 * subclass's destroy or missed coroutine, and deactivates it. UserSwiped counts at most one hit
 * per swipe ID. Move applies gravity and rotation only while PauseMotion is false.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public abstract class PBSteelEnemyBase : PBEnemy
    {   
        /// <summary>
        /// Units per second squared added to vertical velocity in Move. An enemy launched at 600
        /// reaches its apex after 600 / 480 = 1.25 seconds.
        /// </summary>
        private const float GRAVITY = -480;

        public AudioClip[] HitSounds;
        public PBHitFlashPool HitFlashPool;
		public PBSteelHitSparkPool HitSparkPool;

        /// <summary>
        /// When set, the starting vertical speed is drawn from this range; otherwise StartSpeedStep
        /// supplies it, so one of the two must be set before spawning.
        /// </summary>
        public GBRange? StartSpeed { get; set; }
        public GBStepGenerator StartSpeedStep { get; set; }
        public GBRange HorizontalSpeed { get; set; }
        public GBRange StartAngle { get; set; }
        public GBRange RotationSpeed { get; set; }
        public bool RandomNegateRotation { get; set; }
        public int HitPoints { get; private set; }
        public bool DoNoHarm { get; set; }
        public bool PauseMotion { get; set; }

        protected Vector2 Velocity;
        private float Rotation;
        /// <summary>
        /// The spawn height that UpdateSpawn compares against to decide when the enemy has fallen
        /// back.
        /// </summary>
        private Vector3 ActivatePos;
        private Vector2 HitPosition;
        /// <summary>
        /// Reset to 0 on each spawn, so a swipe ID of 0 never counts as a new hit.
        /// </summary>
        private int prevSwipeID = 0;

        protected abstract IEnumerator MissedAction();
        public abstract IEnumerator SwipeDestroyAction();
        public abstract int GetStartingHitPoints();


        public virtual bool UserSwiped(Vector2 hitPos, int swipeID, PBSteelGameController controller)
        {
            // Ignores repeated contacts from the same swipe, so one swipe removes only one hit
            // point.
            if (swipeID != prevSwipeID)
            {
                prevSwipeID = swipeID;
                if(HitSounds.Length > 0) {
                    AudioSource.PlayClipAtPoint(HitSounds.GetRandom(), gameObject.transform.position);
                }
                else {
                    AudioSource.PlayClipAtPoint(controller.GetSwordSound(), gameObject.transform.position);
                }
                // A hit stops all sideways drift, and HorizontalSpeed stays zero for this spawn.
                HorizontalSpeed = new GBRange(0,0);
                Velocity.x = 0;
                HitPoints--;
                if (HitPoints <= 0)
                {
                    // Disabling the collider at zero hit points stops further swipes from reaching
                    // a finished enemy.
                    gameObject.collider2D.enabled = false;
                }
                HitPosition = hitPos;
                HitFlashPool.CheckoutPooledItem().StartFlash(HitPosition);
				if(HitSparkPool != null)
				{
                	HitSparkPool.CheckoutPooledItem().StartFlash(HitPosition);
				}
                return true;
            }
            return false;
        }

        public override void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave)
        {
            // Sets this enemy as its own logic controller before the base activation runs.
            LogicController = this;
            base.ActivateSpawn(point, wave);
            DoNoHarm = false;
            DisablePause = true;
            PauseMotion = false;

            if(StartSpeed.HasValue)
            {
                Velocity = new Vector2(0f, StartSpeed.Value.Random());
            }
            else
            {
                Velocity = new Vector2(0f, StartSpeedStep.NextValue());
            }

            Velocity.x = HorizontalSpeed.Random();
            SetRandomRotationSpeed(RotationSpeed);
            gameObject.transform.eulerAngles = new Vector3(0f, 0f, StartAngle.Random());
            ActivatePos = transform.position;
            HitPoints = GetStartingHitPoints();
			if(gameObject.renderer != null && gameObject.renderer.material != null)
			{
            	gameObject.renderer.material.color = Color.white;
			}
            gameObject.collider2D.enabled = true;
            // Clears the swipe history so the first swipe after a respawn is counted.
            prevSwipeID = 0;
        }

        protected void SetRandomRotationSpeed(GBRange range)
        {
            if (RandomNegateRotation)
            {
                // Either end of the range can be mirrored to a negative value, so the spin
                // direction is random.
                Rotation = range.RandomNegate();
            }
            else
            {
                Rotation = range.Random();
            }
        }

        protected void SetHitRotation()
        {
            // Spins at 50–75 degrees per second, negated at random if RandomNegateRotation is set.
            SetRandomRotationSpeed(new GBRange(50f, 75f));
        }

        public override IEnumerator UpdateSpawn()
        {
            // Phase one moves the enemy until the camera can see it. If it reaches y ≥ 0 first, it
            // is deactivated without any action.
            while (!gameObject.IsVisibleInCamera(Camera.main, true))
            {
                Move();
                if (transform.position.y >= 0)
                {
                    DeactivateSpawn();
                    yield return GBYieldInstructions.Stop;
                }
                yield return GBYieldInstructions.ContinueUpdate;
            }

            // Phase two keeps moving it while it has hit points and has not fallen below where it
            // was activated.
            while (HitPoints > 0 && transform.position.y >= ActivatePos.y)
            {
                Move();
                yield return GBYieldInstructions.ContinueUpdate;
            }

            if (HitPoints <= 0)
            {
                // Runs the subclass coroutine to completion before the enemy is deactivated below.
                yield return new GBCoroutine(SwipeDestroyAction);
            }
            else
            {
                yield return new GBCoroutine(MissedAction);
            }

            DeactivateSpawn();
            yield return GBYieldInstructions.Stop;
        }

        protected void Move()
        {
            if (!PauseMotion)
            {
                // Semi-implicit Euler step. Velocity is updated first and then used for the move.
                // At 60 fps, a vertical speed of 120 becomes 112 before the translation.
                Velocity.y += (GRAVITY * Time.deltaTime);
                gameObject.transform.TranslatePosition(Velocity.x * Time.deltaTime, Velocity.y * Time.deltaTime, 0, Space.Self);
                gameObject.transform.Rotate(0f, 0f, Rotation * Time.deltaTime, Space.Self);
            }
        }
    }
}
