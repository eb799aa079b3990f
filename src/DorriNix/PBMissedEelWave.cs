/*
 * A wave tied to its parent round that spawns eels only when the game logic approves, and only
 * while another wave of that round is still running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rentavel;

namespace DorriNix
{
	public class PBMissedEelWave : PBEelWave
    {
		private PBEelRound Master { get; set; }
		
		public PBMissedEelWave(PBEelRound master, PBEelAttackSettings settings, IGBCoroutineController controller) : base(settings, controller)
		{
			Master = master;
		}
		
		/// <summary>
		/// Returns false once every other wave in Master has finished, including when this is the
		/// round's only wave.
		/// </summary>
		protected override bool CanLaunchSpawn()
		{
			for (int index = 0; index < Master.WaveCount; index ++)
			{
				var wave = Master.GetWave(index);
				
				if(wave != this && !wave.IsFinished)
				    return true;
			}
			
			return false;
		}

		/// <summary>
		/// Spawns at most one eel per call, only when LaunchBabyEel returns true.
		/// </summary>
		protected override IEnumerator SpawnEnemy()
	    {			
			if (GBSingletonMonoBehaviour<PBEelGameLogic>.Instance.LaunchBabyEel())
	            SpawnEel(null);

	        yield return GBYieldInstructions.ContinueUpdate;
	    }
    }
}
