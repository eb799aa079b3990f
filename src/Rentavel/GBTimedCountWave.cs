/*
 * Lets a spawn wave launch new spawns only while both the time limit and the spawn count allow.
 * Either limit can be set to -1 to make it unlimited.
 */
using UnityEngine;
using Rentavel;

namespace Rentavel {
	public abstract class GBTimedCountWave : GBSpawnWave {
		
		public const int UNLIMITED_COUNT = -1;
		public const float UNLIMITED_TIME = -1;

		public GBTimedCountWave (
			float duration,
			int spawnCount,
			IGBCoroutineController controller) : base(controller)
		{
			Duration = duration;
			SpawnCount = spawnCount;
			RemainingSpawn = spawnCount;
		}

		public float Duration { get; private set; }
		public int SpawnCount { get; private set; }
		public int RemainingSpawn { get; private set; }
		public bool RequireBothCountAndTime { get; private set; }

		internal override void AddActiveSpawn (GBSpawn spawn) 
		{
			base.AddActiveSpawn (spawn);

			// An unlimited count stays at -1 and is never decremented. Group children registered
			// with this wave also use up the count.
			if (RemainingSpawn != GBTimedCountWave.UNLIMITED_COUNT) {
				RemainingSpawn--;
				if (RemainingSpawn < 0)
					RemainingSpawn = 0;
			}
		}
		
		protected override bool CanLaunchSpawn ()
		{
			// Elapsed time is measured from Start. With StartTime 10 and Duration 5, a spawn can
			// still launch at 15, but not at 15.1.
			bool timeOK = 
				Duration == GBTimedCountWave.UNLIMITED_TIME || // Infinite duration
					Time.time - StartTime <= Duration; // Ready to spawn until the duration expiration
			
			bool spawnLeft = 
				RemainingSpawn == GBTimedCountWave.UNLIMITED_COUNT || // Infinite
					RemainingSpawn > 0;
			
			// Only valid to create new spawns when under duration and enemy count
			return timeOK && spawnLeft;
		}
	}
}
