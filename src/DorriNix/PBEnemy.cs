/*
 * Base for pooled enemies: each activation retags the object and resets the flag recording whether
 * it hit the hero.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public abstract class PBEnemy : GBSpawn
	{
		public const string TAG = "PBEnemy";

		protected PBEnemy() {}

		public bool HitHero {get; private set;}

		public override void ActivateSpawn(GBSpawnPoint point, GBSpawnWave wave)
		{
			base.ActivateSpawn(point, wave);
			this.gameObject.tag = TAG;
			HitHero = false;
		}

		public void MarkHitHero()
		{
			HitHero = true;
		}
	}
}
