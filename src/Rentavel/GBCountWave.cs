/*
 * Limits a spawn wave to a fixed number of spawns. Each spawn registered with the wave uses up
 * one, and CanLaunchSpawn stops new spawn cycles once none remain.
 */
using UnityEngine;
using Rentavel;

namespace Rentavel {
	public abstract class GBCountWave : GBSpawnWave {

		public GBCountWave(int spawnCount, IGBCoroutineController controller) : base(controller)
		{
			SpawnCount = spawnCount;
			RemainingSpawn = spawnCount;
		}

		protected int SpawnCount { get; private set; }
		protected int RemainingSpawn { get; private set; }

		internal override void AddActiveSpawn (GBSpawn spawn) 
		{
			base.AddActiveSpawn (spawn);

			// The count is clamped at zero. A spawn group's children register with the same wave,
			// so several spawns can be added in one cycle.
			RemainingSpawn--;
			if (RemainingSpawn < 0)
				RemainingSpawn = 0;
		}
		protected override bool CanLaunchSpawn () 
		{
			return RemainingSpawn > 0;
		}
	}
}
