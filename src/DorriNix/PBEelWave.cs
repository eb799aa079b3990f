/*
 * Runs one attack as a GBTimedCountWave: the duration and eel count are drawn once from the
 * settings at construction. Start pushes the settings' reverse and random flags onto each spawn
 * point pool. Each SpawnEnemy call launches a burst of eels and then waits a random launch delay.
 * SpawnEel checks an eel out of the enemy pool and calls the optional PrepEel hook with a running
 * index before activating it.
 */
using UnityEngine;
using System.Collections;
using Rentavel;

namespace DorriNix
{
	public class PBEelWave : GBTimedCountWave
	{
		internal PBEelAttackSettings Settings { get; set; }

		public PBEelWave( PBEelAttackSettings settings, IGBCoroutineController controller ) : base( settings.Duration.Random(), (int)settings.EelCount.Random(), controller )
		{
			Settings = settings;
			StartDelay = settings.InitialDelay;
		}

		public override GBCoroutine Start()
		{
			for ( int i = 0; i < Settings.SpawnPoints.Count; i++ )
			{
				// These flags are reapplied on every Start, which also restores Random after
				// SpawnEnemy turned it off for grouped bursts.
				Settings.SpawnPoints[ i ].Reverse = Settings.ReversePoints;
				Settings.SpawnPoints[ i ].Random = Settings.RandomizeSpawnPoints;

				if ( Settings.ResetSpawnPointsOnStart )
				{
					Settings.SpawnPoints[ i ].ResetPool();
				}
			}

			spawnCount = 0;

			return base.Start();
		}

		private int spawnCount = 0;
		public System.Action< PBEelAttackSettings, int > PrepEel { get; set; }

		protected override IEnumerator SpawnEnemy()
		{
			var pool = Settings.SpawnPoints.GetRandom();

			if ( Settings.GroupBursts )
			{
				pool.Random = false;
				// Unity's integer Range excludes the max, so this skips between 0 and Count - 2
				// points, starting the group at a random place in the pool.
				pool.SkipPoints( UnityEngine.Random.Range( 0, pool.Count - 1 ) );
			}

			int count = Settings.BurstCount.Random();

			// A burst count of zero or less spawns nothing, but the launch delay below is still
			// waited.
			while ( count-- > 0 )
			{
				if ( Settings.ResetSpawnPointsEachLaunch )
				{
					pool.ResetPool();
				}

				SpawnEel( pool );

				// Without grouping, each eel in the burst may come from a different pool; with
				// grouping, the whole burst walks one pool in order.
				if ( !Settings.GroupBursts )
				{
					pool = Settings.SpawnPoints.GetRandom();
				}
			}

			yield return new GBWaitForSeconds( Settings.LaunchDelay.Random() );
		}

		protected GBSpawn SpawnEel( GBSpawnPointPool pool = null )
		{
			// When the checkout yields null, nothing is spawned, spawnCount does not advance, no
			// points are skipped, and null is returned.
			PBEelEnemy eel = Settings.Enemies.CheckoutPooledItem();

			if ( eel != null )
			{
				if ( pool == null )
				{
					pool = Settings.SpawnPoints.GetRandom();
				}

				if ( PrepEel != null )
				{
					// Runs before ActivateSpawn, so the hook can adjust Settings for this eel. The
					// index counts only eels actually spawned since Start.
					PrepEel( Settings, spawnCount++ );
				}

				eel.ActivateSpawn( pool.GetNextPoint(), this, Settings );

				pool.SkipPoints( Settings.SkipPoints );
			}

			return eel;
		}
	}
}
