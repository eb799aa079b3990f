/*
 * Base class for timed waves of steel enemies. Each spawn step draws a burst size, checks out that
 * many enemies from GetPool at successive spawn points, copies the wave's motion settings onto
 * each one, and then waits a random launch delay.
 */
using System.Collections;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public abstract class PBSteelWave : GBTimedCountWave
	{	
		#region ctor
		/// <summary>
		/// Sets StartSpeed and leaves StartSpeedStep null. The second constructor does the reverse.
		/// Both fields are copied to every enemy as they stand.
		/// </summary>
		public PBSteelWave(float duration, int count, GBRange launchDelay,
			            GBRange startSpeed, GBRange startAngle, GBRange rotationSpeed,
			            PBSteelEnemyPool pool, GBSpawnPointPool points, PBSteelGameController controller)
				: base(duration, count, controller) {
			LaunchDelay 	= launchDelay;
			Pool 			= pool;
			Points			= points;
			StartSpeed		= startSpeed;
			StartAngle		= startAngle;
			RotationSpeed	= rotationSpeed;
			Game			= controller;	
		}
		
		public PBSteelWave(float duration, int count, GBRange launchDelay,
			            GBStepGenerator startSpeedStep, GBRange startAngle, GBRange rotationSpeed,
			            PBSteelEnemyPool pool, GBSpawnPointPool points, PBSteelGameController controller)
				: base(duration, count, controller) {
			LaunchDelay 	= launchDelay;
			Pool 			= pool;
			Points			= points;
			StartSpeedStep	= startSpeedStep;
			StartAngle		= startAngle;
			RotationSpeed	= rotationSpeed;
			Game			= controller;
		}
		#endregion
		
		#region Init fields
		public GBRange? StartSpeed;
		public GBStepGenerator StartSpeedStep;
		public GBRange HorizontalSpeed;
		public GBRange StartAngle;
		public GBRange RotationSpeed;
		public GBRange BurstDelay = new GBRange(0.15f, 0.25f);
		/// <summary>
		/// Defaults to {1}, so a wave spawns single enemies unless Burst is set.
		/// </summary>
		private GBIntSet _burst = new GBIntSet(new int[]{ 1 });
		public bool RandomNegateRotation = true;
		#endregion
		
		#region Project Properties
		protected GBRange LaunchDelay { get; private set; }
		protected PBSteelEnemyPool Pool { get; set; }
		protected GBSpawnPointPool Points { get; set; }
		public GBIntSet Burst {
			get { return _burst; }
			set { _burst = value; }
		}
		
		protected PBSteelGameController Game { get; private set; }
		#endregion
		
		protected override IEnumerator SpawnEnemy()
		{
			// With a burst of 3, each of the three spawns is followed by a 0.15 to 0.25 s wait,
			// and then the launch delay follows. With a burst of 1, only the launch delay applies.
			// A burst of 0 or less spawns nothing.
			int burstCount = Burst.Random();
			for(int i = burstCount; i > 0; --i) {
				SpawnEnemy(Points.GetNextPoint());
				//use delay to spread out burst
				if(burstCount > 1) {
					float delay = BurstDelay.Random();
					if (delay > 0f) {
						yield return new GBWaitForSeconds(delay);
					}
				}
			}

			yield return new GBWaitForSeconds(LaunchDelay.Random());
		}

		protected PBSteelEnemyBase SpawnEnemy(GBSpawnPoint point)
		{
			var pool = GetPool();
            var enemy = pool.CheckoutPooledItem();
			// Checkout can return null. In that case no enemy spawns at this point and null is
			// returned.
			if(enemy != null) {
				// Initialize settings
				enemy.StartSpeed				= StartSpeed;
                enemy.StartSpeedStep            = StartSpeedStep;
				enemy.HorizontalSpeed			= HorizontalSpeed;
				enemy.RotationSpeed				= RotationSpeed;
                enemy.RandomNegateRotation      = RandomNegateRotation;
				enemy.StartAngle				= StartAngle;

                // The settings are copied before ActivateSpawn, so they are in place when the
                // enemy starts.
                enemy.ActivateSpawn(point, this); 
			}
				
			return enemy;
		}
		
		protected abstract PBSteelEnemyPool GetPool();
	}
}
