/*
 * Builds the rock waves for the cliff game and hands them out one at a time. NextWave pops from a
 * list of pending waves and refills it whenever it is empty. The first refill keeps one randomly
 * chosen wave out of a landslide and comets, and the second keeps two out of a landslide, comets
 * and bouncers. Every later refill adds twelve waves, mostly hard variants. Each Create method
 * returns a PBCliffRockWaveSingles whose ranges are copied onto rocks it checks out of the
 * controller's boulder pool and places at the boulder spawn points, which every wave reads from
 * this generator when it is constructed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Rentavel;

namespace DorriNix
{
	public class PBCliffRockGenerator
	{
		PBCliffGameController Controller;
		PBCliffSpawnPointPools Points;
		PBCliffRockPool Enemies;
		List<PBCliffRockWave> Waves;
		/// <summary>
		/// Counts how many times NextWave has refilled Waves; it selects the refill mix: 0, then 1,
		/// then 2 and above.
		/// </summary>
		int fillCount;
		/// <summary>
		/// False until the first CreateAvalanche call, so only the first avalanche gets
		/// IsExtraDifficult true and every later one gets false.
		/// </summary>
		bool didEasyAvalanche;

		public PBCliffRockGenerator (PBCliffGameController controller)
		{
			Controller = controller;
			Points = Controller.SpawnPoints;
			Enemies = Controller.Enemies.Boulders;

			Waves = new List<PBCliffRockWave> ();
		}

		/// <summary>
		/// Shuffles, then drops everything from index keepCount onward. For example, with 3 waves
		/// and keepCount 2, one wave is removed; if keepCount is at least the count, the list is
		/// only shuffled.
		/// </summary>
		private void ResizeRandom (List<PBCliffRockWave> list, int keepCount)
		{
			list.Shuffle ();

			if (keepCount >= list.Count) {
				return;
			}

			list.RemoveRange (keepCount, list.Count - keepCount);
		}

		public PBCliffRockWave NextWave ()
		{
			// Refills only when every pending wave has been handed out.
			if (Waves.Count == 0) {

				if (fillCount == 0) {
					Waves.Add (CreateLandslide (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime));
					Waves.Add (CreateComets ());
					ResizeRandom (Waves, 1);

				} else if (fillCount == 1) {
					Waves.Add (CreateLandslide (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime));
					Waves.Add (CreateComets ());
					Waves.Add (CreateBouncingRocks ());
					ResizeRandom (Waves, 2);

				} else {
					// Adds three each of avalanches, hard landslides, hard comets and bouncers, so
					// the list holds twelve waves.
					Waves.Add (CreateAvalanche (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime));
					Waves.Add (CreateAvalanche (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime));
					Waves.Add (CreateAvalanche (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime));
					Waves.Add (CreateLandslide (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, true));
					Waves.Add (CreateLandslide (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, true));
					Waves.Add (CreateLandslide (GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, true));
					Waves.Add (CreateComets (true));
					Waves.Add (CreateComets (true));
					Waves.Add (CreateComets (true));
					Waves.Add (CreateBouncingRocks ());
					Waves.Add (CreateBouncingRocks ());
					Waves.Add (CreateBouncingRocks ());
				}

				// With one wave left after ResizeRandom this has no effect; for larger sets it
				// fixes the order in which the waves are popped.
				Waves.Shuffle ();
				fillCount++;
			}

			// Takes the last element, so removing it does not shift the rest of the list.
			PBCliffRockWave nextWave = Waves [Waves.Count - 1];
			Waves.RemoveAt (Waves.Count - 1);

			return nextWave;
		}

		/// <summary>
		/// An easy landslide whose gap after each rock is widened to 2–4 seconds.
		/// </summary>
		public PBCliffRockWave CreateNuisanceRocks (float waveTime)
		{
			PBCliffRockWave wave = CreateLandslide (waveTime);
			wave.LaunchDelay = new GBRange (2, 4);
			return wave;
		}

		public PBCliffRockWave CreateLandslide (float waveTime, bool hard = false)
		{
			GBRange launchDelay;

			// Hard mode halves the launch delay range, from 1–2 seconds down to 0.4–0.8 seconds,
			// and renames the wave.
			if (hard) {
				launchDelay = new GBRange (0.4f, 0.8f);
			} else {
				launchDelay = new GBRange (1, 2);
			}

			string name = hard ? "Landslide" : "Falling Rocks";

			return new PBCliffRockWaveSingles (name, this, waveTime, launchDelay, Controller) {
				StartSpeed = new GBRange (0, 0),
				StumbleDelay = new GBRange (0.5f, 1),
				BounceDir = new GBRange (70f, 110f),
				BounceMag = new GBRange (25f, 50f),
				RotationSpeed = new GBRange (50f, 200f)
			};
		}

		public PBCliffRockWave CreateAvalanche (float waveTime)
		{
			var avalanche = new PBCliffRockWaveSingles("Avalanche", this, waveTime, new GBRange(0.25f, 0.65f), Controller)
			{
				StartSpeed = new GBRange(0, 0),
				StumbleDelay = new GBRange(0.5f, 1.35f),
				BounceDir = new GBRange(40f, 140f),
				BounceMag = new GBRange(45, 75f),
				RotationSpeed = new GBRange(50f, 200f)
			};

			// The first avalanche sees didEasyAvalanche false, so it is marked extra difficult;
			// the flag is then set for all later calls.
			avalanche.IsExtraDifficult = !didEasyAvalanche;
			didEasyAvalanche = true;

			return avalanche;
		}

		public PBCliffRockWave CreateBouncingRocks()
		{
			return new PBCliffRockWaveSingles("Bouncers", this, GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, new GBRange (1.0f, 2.0f), Controller)
			{
				StartSpeed = new GBRange(0, 0),
				StumbleDelay = new GBRange(0.3f, 0.75f),
				BounceDir = new GBRange(75f, 105f),
				BounceMag = new GBRange (100f, 150f),
				RotationSpeed = new GBRange (50f, 200f),
				IsExtraDifficult = true
			};
		}

		public PBCliffRockWave CreateComets (bool hard = false)
		{
			GBRange launchDelay;

			if (hard) {
				launchDelay = new GBRange (0.4f, 0.8f);
			} else {
				launchDelay = new GBRange (1, 2);
			}

			// Comets use the same delay rule as landslides, but they read WaveTime themselves and
			// set StartDelay to 3. Because the initializer runs after the constructor, this
			// overrides the WaveStartDelay set there.
			return new PBCliffRockWaveSingles ("Comets", this, GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, launchDelay, Controller) {
				AreComets = true,
				StartSpeed = new GBRange (400f, 500f),
				StumbleDelay = new GBRange (99999, 99999),
				BounceDir = new GBRange (0, 0),
				BounceMag = new GBRange (0, 0),
				RotationSpeed = new GBRange (50f, 200f),
				StartDelay = 3
			};
		}

		public class PBCliffRockWaveSingles : PBCliffRockWave
		{
			/// <summary>
			/// When true, each rock this wave spawns is switched to a comet after it is activated.
			/// </summary>
			public bool AreComets;

			public PBCliffRockWaveSingles(string name, PBCliffRockGenerator generator, float duration, GBRange launchDelay, IGBCoroutineController controller)
				: base(name, generator, duration, launchDelay, controller)
			{
			}

			/// <summary>
			/// Turns on random selection for both the rock pool and the spawn points, and resets
			/// the point pool before the base wave starts running.
			/// </summary>
			public override GBCoroutine Start()
			{
				Pool.Random = true;
				Points.Random = true;
				Points.ResetPool ();

				return base.Start ();
			}

			protected override IEnumerator SpawnEnemy()
			{
				PBCliffRock boulder = SpawnBoulder(Points.GetNextPoint ());

				if (AreComets && boulder != null) {
					boulder.SetComet ();
				}

				// The gap after each rock is a fresh random value from LaunchDelay.
				yield return new GBWaitForSeconds(LaunchDelay.Random());
			}
		}

		public abstract class PBCliffRockWave : PBCliffWave
		{
			public GBRange StartSpeed;
			public GBRange StumbleDelay;
			public GBRange BounceMag;
			public GBRange BounceDir;
			public GBRange RotationSpeed;
			public bool IsExtraDifficult;

			/// <summary>
			/// Takes the pool and the boulder spawn points from the generator. The start delay
			/// comes from game logic, and a derived object initializer may replace it.
			/// </summary>
			public PBCliffRockWave(string name, PBCliffRockGenerator generator, float duration, GBRange launchDelay, IGBCoroutineController controller)
				: base(duration, controller)
			{
				DisplayName = name;
				Generator = generator;
				LaunchDelay = launchDelay;
				Pool = Generator.Enemies;
				Points = Generator.Points.Boulders;

				StartDelay = GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveStartDelay;
			}

			public GBRange LaunchDelay { get; set; }
			protected GBSpawnPointPool Points { get; set; }
			protected PBCliffRockPool Pool { get; private set; }
			protected PBCliffRockGenerator Generator { get; private set; }

			protected PBCliffRock SpawnBoulder(GBSpawnPoint point)
			{
				// The checkout can return null, so callers of SpawnBoulder must handle a null
				// rock.
				PBCliffRock rock = Pool.CheckoutPooledItem();

				if (rock != null)
				{
					// The ranges are copied before ActivateSpawn, so the rock already holds them
					// when it activates.
					rock.StartSpeed = StartSpeed;
					rock.StumbleDelay = StumbleDelay;
					rock.BounceMag = BounceMag;
					rock.BounceDir = BounceDir;
					rock.RotationSpeed = RotationSpeed;

					rock.ActivateSpawn(point, this);
				}

				return rock;
			}
		}
	}
}
