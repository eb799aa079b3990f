/*
 * Collectable coin or heart that moves itself while spawned. UpdateSpawn waits any InitialDelay,
 * then moves the coin until it enters the main camera. It drops the coin early if its type and
 * position rule that out. It then keeps moving it until it leaves view or is collected. A
 * collected coin plays its sound, reports coins to cliff logic and runs a scale tween, and a
 * missed coin adds to the missed count. CoinType picks the movement: falling at scroll speed,
 * moving at a fixed velocity, or bouncing under gravity as set up by SetBouncing.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{
	public class PBCoin : PBCollectable
	{
		/// <summary>
		/// Added to Velocity.y per second while stumbling; e.g. an upward speed of 240 reaches 0
		/// after 0.5 s.
		/// </summary>
		private const float GRAVITY = -480;
		public PBCoinType CoinType;

		public AudioClip CollectedSound;
		public AudioClip StumbleSound;
		public AudioClip StumbleSound2;
		public AudioClip StumbleSound3;
		public AudioClip HeartAppearSound;
		private Vector3 Rotation;

		private GBCoroutine SpawnTween;

		public Vector3 Velocity { get; set; }

		public float InitialDelay { get; set; }

		private GBRange StumbleDelay { get; set; }
		private GBRange RotationSpeed { get ;set; }
		private GBRange BounceMag { get; set; }
		private GBRange BounceDir { get; set; }

		private float NextStumble;
		
		/// <summary>
		/// Decides whether an off-screen coin is dropped. This holds for a vertical dropper at y
		/// &lt;= 0, and for a horizontal mover with zero x velocity. It also holds for a horizontal
		/// mover at x &lt;= 0 moving left, or at x &gt; 0 moving right.
		/// </summary>
		private bool WillNotBeVisible()
		{
			return (CoinType == PBCoinType.Cliffs_Drop_Vertical && transform.position.y <= 0) ||
			(CoinType == PBCoinType.Cliffs_Move_Horizontal && Velocity.x == 0) ||
			(CoinType == PBCoinType.Cliffs_Move_Horizontal && Velocity.x < 0 && transform.position.x <= 0) ||
			(CoinType == PBCoinType.Cliffs_Move_Horizontal && Velocity.x > 0 && transform.position.x > 0);
		}

		public override void ActivateSpawn (GBSpawnPoint point, GBSpawnWave wave)
		{
			base.ActivateSpawn(point, wave);

			if(CoinType == PBCoinType.Cliffs_Drop_Stumble)
			{
				// Stumbling coins grow in with a scale tween; it is killed on collection or
				// deactivation.
				SpawnTween = CreateSpawnedTween();
				StartCoroutine(SpawnTween, GBCoroutineStartCycle.Update);
			}

			if(Type == PBCollectableType.Heart && HeartAppearSound != null)
			{
				AudioSource.PlayClipAtPoint(HeartAppearSound, gameObject.transform.position);
			}
		}

		public override IEnumerator UpdateSpawn()
		{
			if(InitialDelay > 0)
			{
				yield return new GBWaitForSeconds(InitialDelay);
			}

			while(gameObject.IsVisibleInCamera(Camera.main) == false)
			{
				Move();
				
				if(WillNotBeVisible())
				{
					DeactivateSpawn();
					yield return GBYieldInstructions.Stop;
				}
				else
				{
					yield return GBYieldInstructions.ContinueUpdate;
				}
			}
			
			while(gameObject.IsVisibleInCamera(Camera.main) == true && !Collected)
			{
				Move();

				yield return GBYieldInstructions.ContinueUpdate;
			}

			if(Collected)
			{
				//	Collected animation

				if(CollectedSound != null)
				{
					AudioSource.PlayClipAtPoint(CollectedSound, gameObject.transform.position);
				}

				// The spawn-in tween is stopped first because the collected tween also animates
				// the scale.
				KillSpawnTween();
				if(Type == PBCollectableType.Coin)
				{
					GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.CollectedCoin();
				}
				yield return CreateCollectedTween();
			}
			else
			{
				if(Type == PBCollectableType.Coin)
				{
					// Leaving view uncollected counts as a miss only for coins, not hearts.
					GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.MissedCoins++;
				}
			}

			DeactivateSpawn();
			yield return GBYieldInstructions.Stop;
		}

		private void KillSpawnTween()
		{
			if(SpawnTween != null)
			{
				SpawnTween.Stop();
				SpawnTween = null;
			}
		}
		
		public override void DeactivateSpawn ()
		{
			base.DeactivateSpawn();
			
			KillSpawnTween();
		}

		private void Move()
		{
			// Grouped coins skip their own movement; PBCoinGroup moves its transform and its
			// children.
			if(InGroup == false)
			{
				switch(CoinType)
				{
				case PBCoinType.Cliffs_Drop_Vertical:
					transform.TranslatePosition(0, -GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.ScrollSpeed * Time.deltaTime, 0, Space.World);
					break;
				case PBCoinType.Cliffs_Move_Horizontal:
					transform.TranslatePosition(Velocity * Time.deltaTime, Space.World);
					break;
				case PBCoinType.Cliffs_Drop_Stumble:
					DropStumble();
					break;
				}
			}
		}

		private void DropStumble()
		{
			// The bounce countdown runs only while the coin is falling, so each bounce rises until
			// it turns downward before the next can start.
			if(Velocity.y < 0)
			{
				NextStumble -= Time.deltaTime;
			}

			// On a fresh instance NextStumble is 0, so a stumbling coin bounces on its first
			// falling frame.
			if(NextStumble <= 0)
			{
				NextStumble = StumbleDelay.Random();
				SetRandomRotation();

				// The new velocity comes from a random magnitude and direction, and z is kept.
				Vector2 bounceVector = GBVector2Extensions.CreatePolar(BounceMag.Random(), BounceDir.Random());
				Velocity = new Vector3(bounceVector.x, bounceVector.y, Velocity.z);

				if(StumbleSound != null)
				{
					AudioSource.PlayClipAtPoint(StumbleSound, gameObject.transform.position);
				}

				if(StumbleSound2 != null)
				{
					// A roll above 50 on 1–100 picks StumbleSound2 and otherwise StumbleSound3,
					// about half each.
					if(new GBRange(1, 100).RandomInt() > 50)
					{
						AudioSource.PlayClipAtPoint(StumbleSound2, gameObject.transform.position);
					}
					else
					{
						AudioSource.PlayClipAtPoint(StumbleSound3, gameObject.transform.position);
					}
				}
			}
			else
			{
				// Gravity, movement and spin stop while Paused, but the countdown above keeps
				// running.
				if(!Paused)
				{
					Velocity = new Vector3(Velocity.x, Velocity.y + GRAVITY * Time.deltaTime, Velocity.z);
					
					transform.TranslatePosition(Velocity * Time.deltaTime, Space.World);
					transform.Rotate(Rotation * Time.deltaTime, Space.World);
				}
			}
		}

		public void SetBouncing()
		{
			CoinType = PBCoinType.Cliffs_Drop_Stumble;
			// Ranges used by DropStumble for the seconds between bounces, the bounce direction,
			// the bounce speed and the spin speed.
			StumbleDelay = new GBRange(0.5f, 1.25f);
			BounceDir = new GBRange(70, 110);
			BounceMag = new GBRange(200, 250);
			RotationSpeed = new GBRange(200, 400);
		}

		private void SetRandomRotation()
		{
			Rotation = new Vector3(0, 0, RotationSpeed.Random());
		}

		protected GBCoroutine CreateCollectedTween()
		{
			GBTween tween = new GBTween(gameObject);
			tween.Settings.direction = GBTweenDirection.To;
			tween.Settings.type = GBTweenType.Scale;
			tween.Settings.easeType = GBEaseType.BackEaseIn;
			tween.Settings.optParam1 = 2.5f;
			tween.Settings.duration = 0.4f;
			
			return tween;
		}

		protected GBCoroutine CreateSpawnedTween()
		{
			GBTween tween = new GBTween(gameObject);
			tween.Settings.direction = GBTweenDirection.Between;
			tween.Settings.type = GBTweenType.Scale;
			tween.Settings.easeType = GBEaseType.QuadEaseIn;
			// Scales between zero and one over 0.4 s.
			tween.Settings.targetValue = new Vector3(0,0,0);
			tween.Settings.targetValueB = new Vector3(1,1,1);
			tween.Settings.duration = 0.4f;
			
			return tween;
		}
	}

}
