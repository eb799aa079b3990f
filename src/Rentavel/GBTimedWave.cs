/*
 * Lets a spawn wave launch new spawn cycles only while no more than Duration seconds have passed
 * since Start.
 */
using UnityEngine;

namespace Rentavel {
	public abstract class GBTimedWave : GBSpawnWave {
		
		public GBTimedWave (float spawnDuration, IGBCoroutineController controller) : base(controller) {
			Duration = spawnDuration;
		}

		public float Duration { get; private set; }
		
		protected override bool CanLaunchSpawn ()
		{
			return Time.time - StartTime <= Duration;
		}
	}
}
