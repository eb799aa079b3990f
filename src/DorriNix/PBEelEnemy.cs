/*
 * Runs one pooled eel enemy from spawn to despawn. ActivateSpawn(point, wave, settings) stores the
 * per-round settings, resets per-spawn state through Initialize and rolls whether the eel lurks or
 * pops. UpdateSpawn then chains coroutine phases: it enters the screen, then either lurks or pops
 * and closes to attack range, then attacks, then keeps swimming until dead, and a boss also
 * retreats. The State property is shared by every phase. Animation events from the head toggle
 * clickability and depth, and mouse clicks spend hit points until Die marks the eel dead or, for a
 * boss, pending death.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rentavel;

namespace DorriNix
{
	public class PBEelEnemy : PBEnemy
	{
		public Animator HeadAnimator;
		/// <summary>
		/// Its local position is reset to zero before each sine offset, so strafing sways the
		/// sprite without drifting the eel's path.
		/// </summary>
		public GameObject StrafeMotion;
		/// <summary>
		/// Only trigger events whose sender is this object can mark the head as fully visible.
		/// </summary>
		public GameObject VisibleOnscreenCollider;
		public PBEelType Type;
		public PBButterCup Buttercup;
		public AudioClip[] AttackSounds;
		public AudioClip DeathSound;
		public AudioClip[] ShriekSounds;
		public PBEelCoin[] Coins;
		/// <summary>
		/// Set by SetSwimSpeed to a scaled local down vector and applied with transform.Translate
		/// in self space, so the eel swims along its own facing; BossRetreatAction reverses and
		/// doubles it.
		/// </summary>
		private Vector3 forwardVelocity;
		private Vector3 horizontalSineVelocity;
		private float horizontalSineSpeed;
		/// <summary>
		/// The range fields below hold squared distances so they compare directly with
		/// sqrMagnitude, with no square roots.
		/// </summary>
		private float attackRangeSqr;
		private float attackDelay;
		private float lurkRangeSqr;
		private float popRangeSqr;
		private float popPauseTime;
		/// <summary>
		/// Accumulated swirl angle. SwirlEel passes the running total to RotateAround each step, so
		/// the turn per step grows: with swirlSpeed 10 and a step of 0.02 the steps turn 0.2, 0.4,
		/// 0.6 degrees.
		/// </summary>
		private float rotation;
		private float swirlSpeed;
		
		/// <summary>
		/// Number of warps so far. Warping stops at 5, and SetIdle sets int.MaxValue to block any
		/// further warp.
		/// </summary>
		private int ReenterCount;
		/// <summary>
		/// Time spent in the homing-rotation window of MoveEel, measured from spawn.
		/// </summary>
		private float RotateToTimer;
		/// <summary>
		/// Makes MoveEel apply PostButtercupSwimSpeed only once, on the first step past the
		/// buttercup.
		/// </summary>
		private bool DidSetPostButtercupSpeed;

		/// <summary>
		/// Z positions given to the head when the "Below Water" and "Above Water" animation events
		/// arrive.
		/// </summary>
		private const int UNDERWATER_Z_ORDER = 80;
		private const int ABOVE_Z_ORDER = 45;

		/// <summary>
		/// Default hit points by eel type; a positive Settings.HitPointsOverride replaces them.
		/// </summary>
		private const int GRUNT_HIT_POINTS = 1;
		private const int SUPER_SOLDIER_HIT_POINTS = 2;
		private const int BOSS_HIT_POINTS = 12;
		public const int EPIC_BOSS_HIT_POINTS = 17;

		public PBEelAttackSettings Settings { get; set; }
		private bool HeadHasBeenCompletelyVisibleOnScreen { get; set; }
		private int AttackCount;
		private bool IsClickable { get; set; }
		private int HitPoints { get; set; }
		private bool Lurks { get; set; }
		private bool Pops { get; set; }
		private PBEelEnemyState State { get; set; }
		private Vector3 ReenterSpawnPoint { get; set; }
		private Vector3 ReenterRotation { get; set; }
		private float RotateTowardsButtercupTime { get; set; }
		private float RotateTowardsButtercupAcceleration { get; set; }
		private float RotateTowardsButtercupDelay { get; set; }
		/// <summary>
		/// Null until the first warp computes a step from the distance to the buttercup, unless
		/// Settings.WarpOffset supplies one.
		/// </summary>
		private float? WarpShift { get; set; }
		private Vector3 InitialDirToButtercup { get; set; }

		/// <summary>
		/// Needs Settings and Buttercup to be assigned, and ActivateSpawn sets Settings before
		/// calling this. Spawn point, rotation and direction to the buttercup are captured here,
		/// after the initial rotation, and warps and PassedByButtercup later measure from them.
		/// </summary>
		public void Initialize()
		{
			HeadHasBeenCompletelyVisibleOnScreen = false;
			HeadAnimator.SetTrigger("Reset");
			State = PBEelEnemyState.PendingAttack;
			if (Type == PBEelType.Boss)
			{
				HitPoints = BOSS_HIT_POINTS;
			}
			else if (Type == PBEelType.SuperSoldier)
			{
				HitPoints = SUPER_SOLDIER_HIT_POINTS;
			}
			else
			{
				HitPoints = GRUNT_HIT_POINTS;
			}
			if (Settings.HitPointsOverride > 0)
			{
				HitPoints = Settings.HitPointsOverride; 
			}
			gameObject.SetActive(true, GBActiveScopeFlags.Progeny);
			ReenterCount = 0;
			ReenterSpawnPoint = transform.position;
			transform.Rotate(new UnityEngine.Vector3(0, 0, Settings.InitialRotation.RandomNegate()));
			ReenterRotation = transform.rotation.eulerAngles;
			// The signs of this vector's components are the reference PassedByButtercup compares
			// against.
			InitialDirToButtercup = Buttercup.transform.position - ReenterSpawnPoint;
			RotateTowardsButtercupTime = Settings.RotateTowardsButtercupSpeed.Random();
			RotateTowardsButtercupAcceleration = Settings.RotateTowardButtercupAcceleration.Random();
			RotateTowardsButtercupDelay = Settings.RotateTowardsButtercupDelay.Random();
			RotateToTimer = 0;
			WarpShift = null;
			DidSetPostButtercupSpeed = false;
			AttackCount = 0;
			StrafeMotion.transform.localPosition = Vector3.zero;
			if (Settings.WarpOffset != 0)
			{
				WarpShift = Settings.WarpOffset;
			}
			// coinChance is a percentage: with 25 the roll Range(0,100) <= 25 succeeds about a
			// quarter of the time, and 0 skips the roll.
			bool spawnCoin = Settings.coinChance > 0 && UnityEngine.Random.Range(0f, 100f) <= Settings.coinChance;
			popPauseTime = Settings.popInitialDelayTime.Next();
			for (int i = 0; i < Coins.Length; ++i)
			{
				Coins[i].Reset(spawnCoin, 45f);
			}
		}

		/// <summary>
		/// Acts only for a live, non-idle eel not set to neverAttack. AttackCount++ compares before
		/// incrementing, so only the first attack adds an attack sound; every attack plays a
		/// shriek.
		/// </summary>
		public void Attack()
		{
			if (IsAlive() && !IsIdle() && !Settings.neverAttack)
			{
				HeadAnimator.SetTrigger("Attack");
				if (AttackCount++ == 0)
				{
					PBEelShriekPlayer.Instance.PlayShriek(AttackSounds.GetRandom());
				}
				PBEelShriekPlayer.Instance.PlayShriek(ShriekSounds.GetRandom());
				State = PBEelEnemyState.Attack;
			}
		}

		public void Retreat()
		{
			if (IsAlive() && !IsIdle())
			{
				HeadAnimator.SetTrigger("Retreat");
				State = PBEelEnemyState.Retreat;
			}
		}

		/// <summary>
		/// Sends the eel away: it pulls back an attacking head, disables coin clicks, blocks warps
		/// and switches to KeepSwimmingAction. While idle, MoveEel applies ExitArenaSwimSpeed.
		/// </summary>
		public void SetIdle()
		{
			if (IsAlive())
			{
				if (IsAttacking())
				{
					HeadAnimator.SetTrigger("Retreat");
				}
				State = PBEelEnemyState.Idle;
				for (int i = 0; i < Coins.Length; ++i)
				{
					Coins[i].IsClickable(false);
				}
				ReenterCount = int.MaxValue;
				SwitchSpawnLogic(KeepSwimmingAction);
			}
		}

		private void SetSwimSpeed(GBRange r)
		{
			forwardVelocity = Vector3.down * r.Random();
		}

		/// <summary>
		/// Counts the kill, and TakeDamage also awards the bash and plays the sound. A boss enters
		/// Pending_Death and retreats, which later triggers BossRetreatAction; any other eel is
		/// deactivated at once.
		/// </summary>
		private void Die()
		{
			if (IsAlive())
			{
				PBEelGameLogic.Instance.BashedEelCount++;
				PBAchievements.Instance.Game1_Achievements.Achievement01.Update(1);
				TakeDamage();
				if (Type == PBEelType.Boss)
				{
					PBEelGameLogic.Instance.BashedBossesCount++;
					PBAchievements.Instance.Game1_Achievements.Achievement02.Update(PBEelGameLogic.Instance.BashedBossesCount);
					PBAchievements.Instance.Game1_Achievements.Achievement04.Update(PBEelGameLogic.Instance.BashedBossesCount);
					State = PBEelEnemyState.Pending_Death;
					HeadAnimator.SetTrigger("Retreat");
				}
				else 
				{
					DeactivateSpawn();
				}
			}
		}

		public bool IsAttacking()
		{
			return State == PBEelEnemyState.Attack;
		}

		/// <summary>
		/// Pending_Death counts as not alive, so a retreating boss can't be clicked, attacked or
		/// warped.
		/// </summary>
		public bool IsAlive()
		{
			return State != PBEelEnemyState.Dead && 
					State != PBEelEnemyState.Pending_Death;
		}

		public bool IsIdle()
		{
			return State == PBEelEnemyState.Idle;
		}

		public bool IsBossRetreat()
		{
			return State == PBEelEnemyState.Pending_Death;
		}

		/// <summary>
		/// A click on a submerged, unclickable eel counts as a miss. Example: a boss with 12 hit
		/// points takes damage on clicks 1 to 11 and dies on click 12.
		/// </summary>
		public override void ReceiveMouseDown(GameObject sender)
		{
			if (IsAlive() && Buttercup.Alive)
			{
				if (IsClickable)
				{
					if (--HitPoints <= 0)
					{
						Die();
					}
					else
					{
						TakeDamage();
					}
				}
				else
				{
					PBEelGameLogic.Instance.MissedEel();
				}
			}
		}

		public override void ReceiveTriggerEnter2D(Collider2D c, GameObject sender)
		{
			if (!HeadHasBeenCompletelyVisibleOnScreen && sender == VisibleOnscreenCollider && c.collider2D.gameObject.tag == "Eel Head Visible Trigger")
			{
				HeadHasBeenCompletelyVisibleOnScreen = true;
			}
		}

		/// <summary>
		/// Events come from the head animation: "Below Water" pushes the head to z 80 and disables
		/// clicks, and "Above Water" sets z 45 and enables them.
		/// </summary>
		public override void ReceiveAnimationEvent(string message, GameObject sender)
		{
			if (message == "Below Water")
			{
				Vector3 p = HeadAnimator.transform.position;
				p.z = UNDERWATER_Z_ORDER;
				HeadAnimator.transform.position = p;
				IsClickable = false;
			}
			else if (message == "Above Water")
			{
				Vector3 p = HeadAnimator.transform.position;
				p.z = ABOVE_Z_ORDER;
				HeadAnimator.transform.position = p;
				IsClickable = true;
			}
		}

		private void TakeDamage()
		{
			PBEelGameLogic.Instance.BashedEel();
			AudioSource.PlayClipAtPoint(DeathSound, gameObject.transform.position);
			// A positive maximum recuperate time sends the head under and makes the eel
			// unclickable until KeepSwimmingAction waits out the recuperation and attacks again.
			if (Settings.recuperateTime.max > 0)
			{
				IsClickable = false;
				HeadAnimator.SetTrigger("Retreat");
				State = PBEelEnemyState.Recuperating;
			}
		}

		/// <summary>
		/// Order matters: Initialize reads the Settings assigned just above. Pops is rolled only
		/// when Lurks fails, so an eel never both lurks and pops.
		/// </summary>
		public void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave, PBEelAttackSettings settings)
		{
			base.ActivateSpawn(point, wave);
			Settings = settings;
			Initialize();
			Lurks = Settings.lurkChance > 0 && UnityEngine.Random.Range(0f, 100f) <= Settings.lurkChance;
			Pops = !Lurks && Settings.popChance > 0 && UnityEngine.Random.Range(0f, 100f) <= Settings.popChance;
		}
		public override void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave)
		{
			throw new NotSupportedException("Use alternate ActivateSpawn method for Eels.");
		}

		/// <summary>
		/// Marking the eel Dead ends the while (IsAlive()) loop in KeepSwimmingAction.
		/// </summary>
		public override void DeactivateSpawn()
		{
			base.DeactivateSpawn();
			State = PBEelEnemyState.Dead;
		}

		public override void PauseSpawn()
		{
			
		}

		public override void ResumeSpawn()
		{
			
		}

		/// <summary>
		/// Swirling, boss and still-homing eels never count as passed; homing ends once
		/// RotateTowardsButtercupTime falls to zero or below. Otherwise a sign flip on either axis
		/// counts as passed. Example: with the buttercup at the origin and spawn at (-5,3), the
		/// initial direction is (5,-3); at (1,2) the direction is (-1,-2), so x flipped.
		/// </summary>
		private bool PassedByButtercup()
		{
			if (swirlSpeed > 0.0f || Type == PBEelType.Boss || RotateTowardsButtercupTime > 0.0f)
			{
				return false;
			}
			var toButtercup = Buttercup.transform.position - transform.position;
			return Mathf.Sign(toButtercup.x) != Mathf.Sign(InitialDirToButtercup.x) || Mathf.Sign(toButtercup.y) != Mathf.Sign(InitialDirToButtercup.y);
		}

		/// <summary>
		/// Wraps a phase's iterator method in a GBCoroutine; UpdateSpawn yields these one after
		/// another.
		/// </summary>
		public GBCoroutine StartSubLogic(System.Func<IEnumerator> action)
		{
			return new GBCoroutine(action);
		}

		/// <summary>
		/// Rolls this spawn's motion parameters once. Distances are squared here: an attack
		/// distance of 3 becomes 9.
		/// </summary>
		private void InitAILogic()
		{
			SetSwimSpeed(Settings.PreAttackSwimSpeed);
			rotation = 0;
			horizontalSineVelocity = Vector3.left * Settings.HorizontalSineAmplitude.Random();
			horizontalSineSpeed = Settings.HorizontalSineSpeed.Random();
			swirlSpeed = Settings.SwirlSpeed.Random();
			attackRangeSqr = Settings.attackDistanceFromButtercup.Random();
			attackRangeSqr *= attackRangeSqr;
			attackDelay = Settings.attackDelay.Random();
			lurkRangeSqr = Settings.lurkDistanceFromButtercup.Random();
			lurkRangeSqr *= lurkRangeSqr;
			popRangeSqr = Settings.popDistanceFromButtercup.Random();
			popRangeSqr *= popRangeSqr;
		}

		/// <summary>
		/// Swims until the head has been fully visible or the eel has passed the buttercup. An eel
		/// that passes without ever showing its whole head is despawned.
		/// </summary>
		private IEnumerator EnterScreenAction()
		{
			while (!HeadHasBeenCompletelyVisibleOnScreen && !PassedByButtercup())
			{
				MoveEel(Time.fixedDeltaTime);
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
			if (!HeadHasBeenCompletelyVisibleOnScreen)
			{
				DeactivateSpawn();
			}
		}
		/// <summary>
		/// Swims in until within lurk range, then holds there for lurkTime, only swirling around
		/// the buttercup with no forward motion.
		/// </summary>
		private IEnumerator LurkAction()
		{
			while (lurkRangeSqr < DistanceToButterCupSqr())
			{
				MoveEel(Time.fixedDeltaTime);
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
			var time = Settings.lurkTime.Random();
			while (time > 0.0f)
			{
				yield return GBYieldInstructions.ContinueFixedUpdate;
				time -= Time.fixedDeltaTime;
				SwirlEel(Time.fixedDeltaTime);
			}
		}
		/// <summary>
		/// popCount is at least 1. After closing to pop range, it pops while still outside attack
		/// range: a single initial pause, then an attack held for popShowTime and a retreat.
		/// Between pops it swims at popHideMoveSpeed for popHideTime and then restores the prior
		/// speed. Example: popCount 3 gives three pops and two hide intervals.
		/// </summary>
		private IEnumerator PopAttackAction()
		{
			var popCount = Settings.popCount.Random();
			popCount = popCount <= 0 ? 1 : popCount;
			while (popRangeSqr < DistanceToButterCupSqr())
			{
				MoveEel(Time.fixedDeltaTime);
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
			bool first = true;
			while (popCount-- > 0 && DistanceToButterCupSqr() > attackRangeSqr)
			{
				if (first)
				{
					first = false;
					yield return new GBWaitForSeconds(popPauseTime);
				}
				Attack();
				var pause = Settings.popShowTime.Random();
				yield return new GBWaitForSeconds(pause);
				Retreat();
				if (popCount > 0)
				{
					var revertVelocity = forwardVelocity;
					SetSwimSpeed(Settings.popHideMoveSpeed);
					var hideTime = Settings.popHideTime.Random();
					while (hideTime > 0)
					{
						hideTime -= Time.deltaTime;
						MoveEel(Time.fixedDeltaTime);
						yield return GBYieldInstructions.ContinueFixedUpdate;
					}
					forwardVelocity = revertVelocity;
				}
			}
		}

		/// <summary>
		/// Swims for attackDelay seconds first, then until within attack range.
		/// </summary>
		private IEnumerator MoveToAttackPointAction()
		{
			var delay = attackDelay;
			while (delay > 0.0f)
			{
				delay -= Time.fixedDeltaTime;
				MoveEel(Time.fixedDeltaTime);
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
			while (attackRangeSqr < DistanceToButterCupSqr())
			{
				MoveEel(Time.fixedDeltaTime);
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
		}
		/// <summary>
		/// Loops until the eel is no longer alive. On leaving the screen circle, a warping eel
		/// re-enters near its last spawn point up to 5 times; otherwise it is despawned.
		/// </summary>
		private IEnumerator KeepSwimmingAction()
		{
			while (IsAlive())
			{
				if (State == PBEelEnemyState.Recuperating)
				{
					yield return new GBWaitForSeconds(Settings.recuperateTime.Random());
					Attack();
				}
				MoveEel(Time.fixedDeltaTime);
				if (IsSwimmingOutToSea())
				{
					if (Settings.Warps && ReenterCount < 5)
					{
						// Each warp adds 1 to z, plus a step toward the buttercup across the
						// travel axis.
						var shift = Vector3.forward;
						if (Settings.WarpMovingHorizontal)
						{
							if (WarpShift == null)
							{
								var toButtercup = Mathf.Abs((transform.position - Buttercup.transform.position).y);
								// Example: a y distance of 6 with PassesToButtercup 4 gives a step
								// of 2 per warp.
								WarpShift = toButtercup / (Settings.PassesToButtercup - 1);
							}
							shift += Vector3.up * WarpShift.Value * Math.Sign(InitialDirToButtercup.y);
							if (Settings.WarpReenterOppositeSide)
							{
								// Mirrors the spawn point to the other side and turns the eel 180
								// degrees so it swims back across.
								ReenterSpawnPoint = new Vector3(-ReenterSpawnPoint.x, ReenterSpawnPoint.y, ReenterSpawnPoint.z);
								transform.Rotate(new Vector3(0, 0, 180));
							}
						}
						else
						{
							if (WarpShift == null)
							{
								var toButtercup = Mathf.Abs((transform.position - Buttercup.transform.position).x);
								WarpShift = toButtercup / (Settings.PassesToButtercup - 1);
							}
							shift += Vector3.right * WarpShift.Value * Math.Sign(InitialDirToButtercup.x);
							if (Settings.WarpReenterOppositeSide)
							{
								ReenterSpawnPoint = new Vector3(ReenterSpawnPoint.x, -ReenterSpawnPoint.y, ReenterSpawnPoint.z);
								transform.Rotate(new Vector3(0, 0, 180));
							}
						}
						ReenterCount++;
						transform.position = (ReenterSpawnPoint + shift);
						// The shifted point becomes the new base, so each warp steps further.
						ReenterSpawnPoint = transform.position;
					}
					else {
						DeactivateSpawn();
						yield return GBYieldInstructions.Stop;
					}
				}
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
		}

		/// <summary>
		/// After a 0.25 s pause, the reversed and doubled velocity backs the boss away along its
		/// facing until it leaves the screen circle.
		/// </summary>
		private IEnumerator BossRetreatAction()
		{
			yield return new GBWaitForSeconds(0.25f);
			forwardVelocity *= -2f;
			while (true)
			{
				MoveEel(Time.fixedDeltaTime);
				if (IsSwimmingOutToSea())
				{
					DeactivateSpawn();
					yield return GBYieldInstructions.Stop;
				}
				yield return GBYieldInstructions.ContinueFixedUpdate;
			}
		}

		/// <summary>
		/// Lurking eels skip both pop and move-to-attack. BossRetreatAction runs only when
		/// KeepSwimmingAction ended through Die on a boss.
		/// </summary>
		public override IEnumerator UpdateSpawn()
		{
			InitAILogic();
			yield return StartSubLogic(EnterScreenAction);
			if (Lurks)
			{
				yield return StartSubLogic(LurkAction);
			}
			else
			{
				if (Pops)
				{
					yield return StartSubLogic(PopAttackAction);
				}
				yield return StartSubLogic(MoveToAttackPointAction);
			}
			SetSwimSpeed(Settings.AttackSwimSpeed);
			Attack();
			yield return StartSubLogic(KeepSwimmingAction);
			if (IsBossRetreat())
			{
				yield return StartSubLogic(BossRetreatAction);
			}
		}

		/// <summary>
		/// Uses a circle at the origin with radius ContentHeightUnits: a height of 10 means squared
		/// distance above 100.
		/// </summary>
		private bool IsSwimmingOutToSea()
		{
			return (gameObject.transform.position - Vector3.zero).sqrMagnitude > GBResolutionSettings.Instance.ContentHeightUnits * 
																				 GBResolutionSettings.Instance.ContentHeightUnits;
		}

		private float DistanceToButterCupSqr()
		{
			return (transform.position - Buttercup.transform.position).sqrMagnitude;
		}

		private void SwirlEel(float deltaTime)
		{
			if (!Mathf.Approximately(swirlSpeed, 0.0f))
			{
				rotation += swirlSpeed * deltaTime;
				transform.RotateAround(Buttercup.transform.position, Vector3.forward, rotation);
			}
		}

		/// <summary>
		/// Idle eels take exit speed on every step. Rotation toward the buttercup starts after the
		/// delay with lerp factor (timer - delay) / time, and time shrinks by the acceleration, so
		/// the factor climbs. Example: delay 1, time 2, acceleration 0 gives factor 0.5 at timer 2,
		/// and homing stops once the timer passes 3.
		/// </summary>
		private void MoveEel(float deltaTime)
		{
			if (IsIdle())
			{
				SetSwimSpeed(Settings.ExitArenaSwimSpeed);
			}
			else if (!DidSetPostButtercupSpeed && PassedByButtercup())
			{
				DidSetPostButtercupSpeed = true;
				SetSwimSpeed(Settings.PostButtercupSwimSpeed);
			}
			transform.Translate(forwardVelocity * deltaTime);

			SwirlEel(deltaTime);

			if (IsAlive() && !IsIdle() && Buttercup.Alive && RotateTowardsButtercupTime > 0.0f)
			{
				if (RotateTowardsButtercupTime + RotateTowardsButtercupDelay >= RotateToTimer) 
				{
					if (RotateTowardsButtercupDelay < RotateToTimer)
					{
						var newRotation = ((Vector2)transform.position).FaceObject(Buttercup.transform.position, GBVector2FacingDirection.DOWN);
						transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, (RotateToTimer - RotateTowardsButtercupDelay) / RotateTowardsButtercupTime);
					}
					RotateToTimer += deltaTime;
					RotateTowardsButtercupTime -= RotateTowardsButtercupAcceleration * deltaTime;
				}
			}

			if (!Mathf.Approximately(horizontalSineSpeed, 0))
			{
				StrafeMotion.transform.localPosition = Vector3.zero;
				// The sine is driven by Time.realtimeSinceStartup, so the sway follows real time,
				// not the fixed steps.
				var horizontalMotion = horizontalSineVelocity * Mathf.Sin(Time.realtimeSinceStartup * horizontalSineSpeed);
				StrafeMotion.transform.Translate(horizontalMotion);
			}
		}
	}
}
