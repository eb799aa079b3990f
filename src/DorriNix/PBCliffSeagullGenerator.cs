/*
 * Builds the stream of seagull attack waves for the cliff game. NextWave takes one of nine wave
 * recipes from a queue, lets that recipe scale itself by how often it has run, and returns a
 * configured wave. The queue is filled in batches: first one fixed single-seagull wave, then two
 * picked from five, then a shuffled bag of sixteen entries with repeats that is refilled whenever
 * it runs out. Each recipe builds one of three wave kinds (single launches, horizontal chains or
 * rectangular blocks). All three share a base that checks seagulls and coins out of pools and
 * places them on the controller's left or right spawn-point pools, reached through the generator
 * passed to each wave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rentavel;
using UnityEngine;

namespace DorriNix {
	
	public class PBCliffSeagullGenerator {
		
		/// <summary>
		/// Default grid spacing for spawn-point pools; ChooseRandomDirection also uses it as its
		/// 50-in-100 threshold.
		/// </summary>
		private const float SEGMENT_LENGTH = 50.0f;
		/// <summary>
		/// Seconds over which a Relentless wave spreads its launches; each gap is this divided by
		/// the gull count.
		/// </summary>
		private const float SHORT_WAVE_TIME = 5f;

		#region Private Fields

		/// <summary>
		/// Source of the spawn points and enemy pools; waves also reach coin and heart pools
		/// through it and use it as their coroutine controller.
		/// </summary>
		private PBCliffGameController Controller;
		private PBCliffSpawnPointPools Points;
		private PBCliffSeagullPool Enemies;
		/// <summary>
		/// Number of refills so far; it picks the next batch: 0 gives the opening single wave, 1
		/// gives two of five, and 2 or more gives the full bag.
		/// </summary>
		private int fillCount;

		/// <summary>
		/// Pending recipes, taken from the end. Repeated entries are the same instance, so they
		/// share and advance one Level.
		/// </summary>
		private List<PBCliffSeagullWaveGenerator> Waves;
		/// <summary>
		/// Counts NextWave calls; reaching 5 and then 9 raises every recipe's minimum level.
		/// </summary>
		private int waveCount;

		// Wave Definitions
		private SingleSeagulls SinglesGenerator = new SingleSeagulls();
		private Relentless RelentlessGenerator = new Relentless();
		private SeagullParty PartyGenerator = new SeagullParty();
		private AimingSeaguls AimingGenerator = new AimingSeaguls();
		private SpeedDemons SpeedDemonsGenerator = new SpeedDemons();
		private BlockOfSeagulls BlockGenerator = new BlockOfSeagulls();
		private Migration MigrationGenerator = new Migration();
		private SeagullNecklace NecklaceGenerator = new SeagullNecklace();
		private MindTheGaps MindTheGapsGenerator = new MindTheGaps();
		/// <summary>
		/// Holds each of the nine recipes once, so level floors reach all of them whether or not
		/// they are queued.
		/// </summary>
		private PBCliffSeagullWaveGenerator[] AllGenerators;

		#endregion

		#region Constructor

		public PBCliffSeagullGenerator(PBCliffGameController controller) {
			Controller = controller;
			Points = Controller.SpawnPoints;
			Enemies = Controller.Enemies.Seagulls;
			Waves = new List<PBCliffSeagullWaveGenerator>();
			AllGenerators = new PBCliffSeagullWaveGenerator[]{
				SinglesGenerator, RelentlessGenerator, PartyGenerator, 
				AimingGenerator, SpeedDemonsGenerator, BlockGenerator, MigrationGenerator, 
				NecklaceGenerator, MindTheGapsGenerator};
		}

		#endregion

		#region Public Instance Methods

		/// <summary>
		/// Shuffles, then removes everything past keepCount. With five entries and keepCount 2,
		/// RemoveRange(2, 3) leaves two; a keepCount at or above Count leaves the list whole.
		/// </summary>
		private void ResizeRandom(List<PBCliffSeagullWaveGenerator> list, int keepCount) {
			list.Shuffle();
			if (keepCount < list.Count) {
				list.RemoveRange(keepCount, list.Count - keepCount);
			}
		}

		/// <summary>
		/// Trace: call 1 refills with Singles and returns it, call 2 refills with two of five, call
		/// 3 uses the second, and call 4 refills with sixteen, which lasts through call 19. The
		/// refill runs before PopLast, so the queue is never empty when popped.
		/// </summary>
		public PBCliffSeagullWave NextWave() {
			if (Waves.Count == 0) {
				if (fillCount == 0) {
					Waves.Add(SinglesGenerator);
				} else if (fillCount == 1) {
					Waves.Add(SpeedDemonsGenerator);
					Waves.Add(BlockGenerator);
					Waves.Add(NecklaceGenerator);
					Waves.Add(RelentlessGenerator);
					Waves.Add(PartyGenerator);
					ResizeRandom(Waves, 2);
				} else {
					Waves.Add(SpeedDemonsGenerator);
					Waves.Add(SpeedDemonsGenerator);

					Waves.Add(SinglesGenerator);

					Waves.Add(BlockGenerator);
					Waves.Add(PartyGenerator);
					Waves.Add(PartyGenerator);
					Waves.Add(RelentlessGenerator);
					Waves.Add(RelentlessGenerator);
					Waves.Add(MigrationGenerator);
					Waves.Add(MigrationGenerator);
					Waves.Add(NecklaceGenerator);
					Waves.Add(NecklaceGenerator);
					Waves.Add(MindTheGapsGenerator);
					Waves.Add(MindTheGapsGenerator);
					Waves.Add(AimingGenerator);
					Waves.Add(AimingGenerator);
					
					Waves.Shuffle();
				}
				// Advanced only on a refill, so the next empty queue takes the next branch.
				fillCount ++;
			}
			waveCount++;

			// Floors are raised before generating, so the wave returned on call 5 already obeys
			// level 2. Other recipes pick up the floor only when their own Generate next runs.
			if(waveCount == 5) {
				for (int i = 0; i < AllGenerators.Length; i++) {
					AllGenerators[i].RampUpToMinimumLevel(2);
				}
			}else if(waveCount == 9) {
				for (int i = 0; i < AllGenerators.Length; i++) {
					AllGenerators[i].RampUpToMinimumLevel(3);
				}
			}

			PBCliffSeagullWaveGenerator wave = Waves.PopLast();

			// Generate raises the recipe's Level before building, so a recipe's first wave is at
			// level 1 unless a floor is higher.
			return wave.Generate(this);
		}

		#endregion

		/// <summary>
		/// Launches bursts of seagulls one at a time from random sides until Duration has passed or
		/// MaxSpawnCount is reached. Five recipes use it: Singles, Relentless, Party, Aiming and
		/// SpeedDemons.
		/// </summary>
		public class PBCliffSeagullWaveSingles: PBCliffSeagullWave {

			/// <summary>
			/// Counts every spawn attempt, including ones where the pool had no seagull free.
			/// </summary>
			private int SpawnCount;

			public GBIntSet BurstCount = new GBIntSet(1);
			public GBRange BurstDelay = new GBRange(0.2f, 0.4f);
			/// <summary>
			/// Checked only before each burst, so a burst can carry SpawnCount past it; the recipe
			/// that sets it keeps BurstCount at its default of 1.
			/// </summary>
			public int MaxSpawnCount = int.MaxValue;

			public PBCliffSeagullWaveSingles (String name, PBCliffSeagullGenerator generator, float duration, GBRange launchDelay, IGBCoroutineController controller) : base(name, generator, duration, launchDelay, controller) {
			}

			public override GBCoroutine Start() {
				// Both side pools are set to random order, with this wave's Reverse and segment
				// length, before the base Start begins launching.
				ResetAllPointPools(true);
				return base.Start();
			}

			#region Abstract Implementation
			
			protected override bool CanLaunchSpawn () {
				// Both must hold: time since StartTime within Duration, and spawns below the cap.
				return (Time.time - StartTime <= Duration && SpawnCount < MaxSpawnCount);
			}
			
			protected override IEnumerator SpawnEnemy () {
				int burstCount = BurstCount.Random();
				// A draw of zero or less still launches one seagull.
				if (burstCount <= 0) {
					burstCount = 1;
				}
			
				for (int i = 0; i < burstCount; i++) {
					
					// The side is chosen per seagull, so a single burst can come from both sides.
					ChooseRandomDirection();
					SpawnSeagull(Points.GetNextPoint(), 0, true);
					SpawnCount ++;
					
					// In a multi-seagull burst, BurstDelay also follows the last seagull, so a
					// burst of 3 has three short pauses before LaunchDelay.
					if (burstCount > 1) {
						yield return new GBWaitForSeconds(BurstDelay.Random());
					}
				}
				yield return new GBWaitForSeconds(LaunchDelay.Random());
			}
			
			#endregion
		}

		/// <summary>
		/// Launches horizontal chains on one row, members COL_WIDTH apart, with seagulls at the
		/// ends and optionally coins between them.
		/// </summary>
		public class PBCliffSeagullWaveLine: PBCliffSeagullWave {
			
			private const float COL_WIDTH = 50f;

			private int ChainLength;
			public int MaxLines = int.MaxValue;
			private bool UseCoins;
			/// <summary>
			/// This field hides the UnityEngine.Random class inside this type, which is why Start
			/// names that class in full.
			/// </summary>
			private bool Random;
			/// <summary>
			/// True draws a side for each line; false picks one side in Start for the whole wave.
			/// </summary>
			private bool LeftAndRight = true;
			private int linesSpawned;
			
			public PBCliffSeagullWaveLine (String name, PBCliffSeagullGenerator generator, float duration, GBRange launchDelay, bool coins, int length, bool rand, bool leftAndRight, IGBCoroutineController controller) : base(name, generator, duration, launchDelay, controller) {
				UseCoins = coins;
				ChainLength = length;
				Random = rand;
				LeftAndRight = leftAndRight;
			}

			public override GBCoroutine Start() {
				// In per-line mode Points stays unset here; ChooseRandomDirection sets it on each
				// SpawnEnemy call.
				if (LeftAndRight) {
					Generator.Points.Seagulls_Left.Random = Random;
					Generator.Points.Seagulls_Left.SetSegmentLength(SegmentLength);		
					Generator.Points.Seagulls_Right.Random = Random;
					Generator.Points.Seagulls_Right.SetSegmentLength(SegmentLength);
				} else {
					// About even odds of the left side, drawn once per wave.
					FromLeft(UnityEngine.Random.Range(0f, 100f) > 50);
					Points.Random = Random;
					Points.SetSegmentLength(SegmentLength);
				}

				return base.Start();
			}

			#region Abstract Implementation
			
			/// <summary>
			/// Same time test as single waves, but the cap counts whole lines.
			/// </summary>
			protected override bool CanLaunchSpawn () {
				return (Time.time - StartTime <= Duration && linesSpawned < MaxLines);
			}
			
			/// <summary>
			/// One row and one speed are drawn for the whole chain so members keep their spacing
			/// while moving. Offsets are 50·i, negated from the left, so later members sit further
			/// out on the spawn side. centerIndex = floor(ChainLength/2): 9 gives 4, 5 gives 2.
			/// </summary>
			protected override IEnumerator SpawnEnemy () {
				// Choose a random direction.
				if (LeftAndRight) {
					ChooseRandomDirection();
				}
				
				// Choose a random row.
				GBSpawnPoint p = Points.GetNextPoint();

				// Determine the seagull's speed
				float speed = Speed.Random();

				// Determine the lane to use for the center of a chain
				int centerIndex = Mathf.FloorToInt(ChainLength / 2.0f);
				
				// Launch the chain of seagulls.
				for (int i = 0; i < ChainLength; i ++ ) {
					// determine the x offset based on the loop
					float colOffset = COL_WIDTH * i;

					// Figure out the direction
					colOffset *= SpawnFromLeft ? -1 : 1;
					
					// Without coins every member is a seagull. With coins only both ends are, and
					// interior members are coins at the chain speed. For length 5: seagulls at 0
					// and 4, coins at 1–3, and index 2 may be a heart. Only member 0 shows a
					// warning.
					if (! UseCoins || i == 0 || i == (ChainLength - 1)) {
						// Use a seagull - spawn a seagull
						SpawnSeagull(p, colOffset, i == 0, speed);

					} else {

						// Show the horizontal coin warning - pass in the current speed
						SpawnCoin(p, colOffset, speed, WarningDelay, i == centerIndex);

					}
				}				
				// Counted once per chain, after all members are placed.
				linesSpawned ++;
				yield return new GBWaitForSeconds(LaunchDelay.Random());
			}
			
			#endregion
		}

		/// <summary>
		/// Launches a block of BlockWidth columns, col_width apart, each column holding the same
		/// rows of seagulls.
		/// </summary>
		public class PBCliffSeagullWaveBlock: PBCliffSeagullWave {
			public bool RandomDir = true;

			/// <summary>
			/// Read only when RandomDir is false.
			/// </summary>
			public bool LeftDir;
			/// <summary>
			/// Points skipped after each seagull: 0 fills adjacent rows, 1 fills every other row.
			/// </summary>
			public int skipRows;
			/// <summary>
			/// Points kept free in each column by shortening the block when the pool is too small.
			/// </summary>
			public int emptiesSize = 3;
			public int BlockHeight = 3;
			public int BlockWidth = 3;
			public float col_width = 50f;
			
			public PBCliffSeagullWaveBlock (String name, PBCliffSeagullGenerator generator, float duration, GBRange launchDelay, IGBCoroutineController controller) : base(name, generator, duration, launchDelay, controller) {
			}
			
			public override GBCoroutine Start() {
				return base.Start();
			}
			
			#region Abstract Implementation
			protected override IEnumerator SpawnEnemy () {
				// Choose a random direction.
				if (RandomDir) {
					ChooseRandomDirection();
				} else {
					FromLeft(LeftDir);
				}
				
				// Sequential order lets ResetPool and SkipPoints address rows by index.
				Points.Random = false;
				SetDefaultGridSize();

				int maxPoints = Points.Count;
				int gullsPerCol = BlockHeight;
				
				int requiredSize = gullsPerCol + emptiesSize;
				// Shrinks the column by the overflow. Example: height 5, empties 3, 6 points gives
				// a required size of 8, so 3 gulls. skipRows is not part of this size.
				if (requiredSize > maxPoints) {
					gullsPerCol -= (requiredSize - maxPoints);
				}
				
				// This determines the randomness of the block.
				int startIndex = UnityEngine.Random.Range(0, maxPoints - gullsPerCol);
				
				// Launch the block of seagulls.
				for (int i = 0; i < BlockWidth; i ++ ) {
					// determine the x offset based on the loop
					float colOffset = col_width * i;

					colOffset *= SpawnFromLeft ? -1 : 1;
					
					// Each column restarts at startIndex so all columns line up. startIndex comes
					// from an integer Range with an exclusive top: for 6 points and 3 gulls it is
					// 0, 1 or 2.
					Points.ResetPool();
					Points.SkipPoints(startIndex);
					
					for (int j = 0; j < gullsPerCol; j++) {		
						// Only column 0 shows warnings and only the very first seagull plays the
						// warning sound. Speed -1 gives each seagull its own draw from Speed.
						bool soundFirstTimeOnly = (i == 0 && j == 0);
						SpawnSeagull(Points.GetNextPoint(), colOffset, i == 0, -1, soundFirstTimeOnly);
						Points.SkipPoints(skipRows);
					}
				}
				
				// The wait follows the whole block, not each column.
				yield return new GBWaitForSeconds(LaunchDelay.Random());
			}
			#endregion
		}

		/// <summary>
		/// Shared base for seagull waves: holds side selection, the pool settings and the spawning
		/// helpers that the concrete waves call.
		/// </summary>
		public abstract class PBCliffSeagullWave: PBCliffWave {

			/// <summary>
			/// Range drawn per seagull whenever SpawnSeagull receives a negative speed.
			/// </summary>
			public GBRange Speed = new GBRange(100.0f, 150.0f);
			public float SegmentLength = SEGMENT_LENGTH;
			public float WarningDelay = 1.0f;			
			/// <summary>
			/// Applied only through ResetAllPointPools.
			/// </summary>
			public bool ReversePointPool;

			public bool EnableJetTrails;

			/// <summary>
			/// Left null, seagulls get no SetSeeking call.
			/// </summary>
			public PBCliffSeagullSeekData SeekData;

			protected GBRange LaunchDelay {
				get;
				private set;
			}

			protected bool SpawnFromLeft {
				get;
				set;
			}

			/// <summary>
			/// Set by ChooseRandomDirection or FromLeft; it is null until one of them runs.
			/// </summary>
			protected GBRangedSpawnPointPool Points {
				get;
				set;
			}

			protected PBCliffSeagullPool Pool {
				get;
				private set;
			}
						
			protected PBCliffSeagullGenerator Generator {
				get;
				private set;
			}

			/// <summary>
			/// StartDelay is read from the game logic once, at construction; the seagull pool is
			/// taken from the generator.
			/// </summary>
			public PBCliffSeagullWave(String name, PBCliffSeagullGenerator generator, float duration, GBRange launchDelay, IGBCoroutineController controller) : base(duration, controller ) {
				DisplayName = name;
				Generator = generator;
				LaunchDelay = launchDelay;
				Pool = Generator.Enemies;
				StartDelay = PBCliffGameLogic.Instance.WaveStartDelay;
			}
			
			/// <summary>
			/// Sets random order, Reverse and segment length on both sides at once, so a later side
			/// switch needs no further setup.
			/// </summary>
			public void ResetAllPointPools(bool randomize) {
				Generator.Points.Seagulls_Left.Random = randomize;
				Generator.Points.Seagulls_Left.Reverse = ReversePointPool;
				Generator.Points.Seagulls_Left.SetSegmentLength(SegmentLength);
				
				Generator.Points.Seagulls_Right.Random = randomize;
				Generator.Points.Seagulls_Right.Reverse = ReversePointPool;
				Generator.Points.Seagulls_Right.SetSegmentLength(SegmentLength);
			}
			
			public void ChooseRandomDirection() {
				// The integer Range gives 0–99 and the test is "> 50", so 51–99 pick the left, 49
				// outcomes in 100.
				SpawnFromLeft = UnityEngine.Random.Range(0, 100) > SEGMENT_LENGTH;
				
				Points = (SpawnFromLeft) ? Generator.Points.Seagulls_Left : Generator.Points.Seagulls_Right;
			}
			
			public void FromLeft(bool left) {				
				SpawnFromLeft = left;
				Points = (left) ? Generator.Points.Seagulls_Left : Generator.Points.Seagulls_Right;
			}
			
			public void SetDefaultGridSize() {
				Points.SetSegmentLength(SegmentLength);	
			}

			/// <summary>
			/// Returns null and does nothing when the pool has no seagull free. A negative speed
			/// means draw from Speed. The offset is applied after ActivateSpawn, relative to where
			/// the point placed it.
			/// </summary>
			protected GBSpawn SpawnSeagull(GBSpawnPoint point, float xOffset, bool showWarning, float speed = -1, bool playWarningSfx = true) {
				
				PBCliffSeagull s = Pool.CheckoutPooledItem();
				
				if (s != null) {
					speed = speed < 0 ? Speed.Random() : speed;
				
					s.ActivateSpawn(point, speed, showWarning, WarningDelay, this, playWarningSfx);
					s.transform.TranslatePosition(xOffset, 0, 0);
					
					s.EnableJetTrail(EnableJetTrails);

					if (SeekData != null) {
						s.SetSeeking(
							SeekData.RotateTime, 
							SeekData.RotateAcceleration, 
							SeekData.SeekDelay, 
							SeekData.SeekDuration, 
							SeekData.StartRotation,
							SeekData.LockTime);						
					}

				}
				return s;
			}

			protected GBSpawn SpawnCoin(GBSpawnPoint point, float xOffset, float speed, float initialDelay, bool checkForSpawnHeart) {
				
				PBCoin coin = null;

				// A heart is considered only for a chain's center coin. Without one, or when the
				// heart pool is empty, an ordinary coin is used.
				if (checkForSpawnHeart) {
					if (PBCliffGameLogic.Instance.CheckSpawnHeart()) {
						coin = Generator.Controller.Enemies.HeartSingles.CheckoutPooledItem() as PBCoin;
					}
				}

				if (coin == null) {
					coin = Generator.Controller.Enemies.CoinSingles.CheckoutPooledItem() as PBCoin;
				}

				if (coin != null) {
					coin.CoinType = PBCoinType.Cliffs_Move_Horizontal;
					
					// Points right of x = 0 get a negative velocity. For example, speed 125 at x >
					// 0 becomes -125.
					if (point.transform.position.x > 0) {
						speed = -speed;
					}
					
					coin.Velocity = new Vector3(speed, 0, 0);
					coin.InitialDelay = initialDelay;
					coin.ActivateSpawn(point, this);
					coin.transform.TranslatePosition(xOffset, 0, 0);

				}
				
				return coin;
			}
		}

		/// <summary>
		/// Plain set of ranges that SpawnSeagull passes to SetSeeking; properties never assigned
		/// stay null and are passed as null.
		/// </summary>
		public class PBCliffSeagullSeekData {
			
			public PBCliffSeagullSeekData() {}
			
			public GBRange RotateTime {
				get;
				set;
			}
			
			public GBRange RotateAcceleration {
				get;
				set;
			}
			
			public GBRange SeekDelay {
				get;
				set;
			}
			
			public GBRange SeekDuration {
				get;
				set;
			}
			
			public GBRange StartRotation {
				get;
				set;
			}
			
			public GBRange LockTime {
				get;
				set;
			}
		}

		#region Generator Wave Definitions

		/// <summary>
		/// Recipe base: counts its own uses as Level and builds a wave suited to that level.
		/// </summary>
		private abstract class PBCliffSeagullWaveGenerator{
			private PBCliffSeagullGenerator generator;
			
			private int MinLevel = 1;
			protected PBCliffSeagullWaveGenerator() {
			}

			/// <summary>
			/// Starts at 0; the first Generate makes it 1.
			/// </summary>
			public int Level {
				get;
				private set;
			}
			
			/// <summary>
			/// Increments, then lifts to the floor. Example: Singles used once at level 1, then
			/// floor 3: its next use computes 2 and is raised to 3.
			/// </summary>
			public PBCliffSeagullWave Generate(PBCliffSeagullGenerator generator) {
				this.Level = this.Level + 1;
				if(this.Level < MinLevel) {
					this.Level = MinLevel;
				}
				return this.InnerGenerate(generator);
			}
			
			
			protected abstract PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator);
			
			/// <summary>
			/// Only sets the floor; Level changes at the next Generate. A lower value also lowers
			/// the floor.
			/// </summary>
			public void RampUpToMinimumLevel(int level) {
				MinLevel = level;
			}
		}

		private class SingleSeagulls : PBCliffSeagullWaveGenerator {
			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				GBRange LaunchDelay;

				// Higher levels launch more often: gaps of 1–4, then 1–2, then 0.5–1 seconds.
				if (Level == 1) {
					LaunchDelay = new GBRange(1, 4);
				} else if (Level == 2) {
					LaunchDelay = new GBRange(1, 2);
				} else {
					LaunchDelay = new GBRange(0.5f, 1);
				}

				PBCliffSeagullWaveSingles wave = new PBCliffSeagullWaveSingles("Seagulls", generator, 
				                                                               PBCliffGameLogic.Instance.WaveTime, LaunchDelay, generator.Controller);
				
				wave.Speed = new GBRange(100, 150);
				wave.SegmentLength = 25;
				wave.SeekData = new PBCliffSeagullSeekData();
				wave.SeekData.RotateTime = new GBRange(1500, 1500);
				wave.SeekData.RotateAcceleration = new GBRange(0);
				wave.SeekData.SeekDelay = new GBRange(0, 0);
				wave.SeekData.SeekDuration = new GBRange(2.5f, 3.5f);
				wave.SeekData.StartRotation = new GBRange(0, 3);

				return wave;
			}
		}

		private class Relentless : PBCliffSeagullWaveGenerator {
			/// <summary>
			/// Count for the next use; the current use reads the value saved before this call
			/// changes it.
			/// </summary>
			private int GullCount = 1;
			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				float seekTime = PBCliffGameLogic.Instance.WaveTime * 0.75f;
				// Lags one use behind: first use (Puppy Love) sends 1 gull, second sends 2, third
				// sends 3. Even if a floor makes the first use level 3, it still sends 1.
				int thisGullCount = GullCount;
				string name;

				if (Level == 1) {
					name = "Puppy Love";
					GullCount = 2;
				} else if (Level == 2) {
					name = "Followers";
					GullCount = 3;
				} else if (Level == 3) {
					name = "Cult of Personality";
					GullCount = 5;
				} else if (Level == 4) {
					name = "You're a Rockstar!";
					GullCount = 7;
				} else if (Level == 5) {
					name = "Riots";
					GullCount = 9;
				} else{
					name = "Seagull Swarm";
					GullCount = 11;
				}

				float launchDelay = SHORT_WAVE_TIME;
				// Example: 3 gulls gives 5 / 3 ≈ 1.67 seconds between launches.
				float delayBetweenLaunches = launchDelay / thisGullCount;

				PBCliffSeagullWaveSingles wave = new PBCliffSeagullWaveSingles(name, generator,
				                         PBCliffGameLogic.Instance.WaveTime, new GBRange(delayBetweenLaunches), generator.Controller);
			
				wave.MaxSpawnCount = thisGullCount;
				wave.Speed = new GBRange(90, 110);
				wave.SegmentLength = 25;
				wave.SeekData = new PBCliffSeagullSeekData();
				wave.SeekData.RotateTime = new GBRange(175, 250);
				wave.SeekData.RotateAcceleration = new GBRange(0);
				wave.SeekData.SeekDelay = new GBRange(0, 0.5f);
				// Each seagull keeps seeking for three quarters of the wave time.
				wave.SeekData.SeekDuration = new GBRange(seekTime);
				wave.SeekData.StartRotation = new GBRange(0, 45);
				wave.SeekData.LockTime = new GBRange(0, 0.75f);
				return wave;
			}
		}

		private class SeagullParty : PBCliffSeagullWaveGenerator {

			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				string name;
				GBIntSet burstCount;
				GBRange delay = new GBRange(1, 2.5f);
				GBRange speed = new GBRange(100, 150);
				GBRange seek = new GBRange(250, 350);

				// Each level widens bursts and raises speed while shortening RotateTime; levels
				// above 3 all give Luncheon.
				if(Level == 1) {
					name = "Seagull Party!";
					burstCount = new GBIntSet(1, 2, 2, 3, 3);
				}else if(Level == 2) {
					name = "Seagull Soiree!";
					burstCount = new GBIntSet(2, 2, 3, 3, 4);
					
					speed = new GBRange(150, 200);
					seek = new GBRange(140, 190);
				}else if(Level == 3) {
					name = "Seagull Celebration!";
					burstCount = new GBIntSet(3, 3, 4, 4);
					delay = new GBRange(0.5f, 1.5f);
					
					speed = new GBRange(200, 250);
					seek = new GBRange(90, 130);
				} else {
					name = "Seagull Luncheon!";
					burstCount = new GBIntSet(3, 4, 4, 5, 5);
					delay = new GBRange(0.5f, 1.5f);
					
					speed = new GBRange(250, 275);
					seek = new GBRange(70, 100);
				}

				PBCliffSeagullWaveSingles wave = new PBCliffSeagullWaveSingles(name, generator,
				                          PBCliffGameLogic.Instance.WaveTime, delay, generator.Controller);
				wave.Speed = speed;
				wave.SegmentLength = 25;
				wave.BurstCount = burstCount;
				wave.SeekData = new PBCliffSeagullSeekData();
				wave.SeekData.RotateTime = seek;
				wave.SeekData.RotateAcceleration = new GBRange(0);
				wave.SeekData.SeekDelay = new GBRange(0, 0.25f);
				wave.SeekData.SeekDuration = new GBRange(2.5f, 3.5f);
				wave.SeekData.StartRotation = new GBRange(0, 15);
				wave.SeekData.LockTime = new GBRange(0, 0.2f);
				return wave;
			}
		}

		private class AimingSeaguls : PBCliffSeagullWaveGenerator {
			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				
				string name;
				GBRange speed;
				GBIntSet burstCount;
				
				if(Level == 1) {
					name = "Aiming For You";
					burstCount = new GBIntSet(1);
					speed = new GBRange(100, 150);
				} else if(Level == 2) {
					name = "Target Practice";
					speed = new GBRange(150, 200);
					burstCount = new GBIntSet(2, 2, 3, 3);
				} else {
					name = "Shots To The Heart";
					speed = new GBRange(200, 250);
					burstCount = new GBIntSet(2, 2, 4, 4);
				}

				PBCliffSeagullWaveSingles wave = new PBCliffSeagullWaveSingles(name, generator,
				                            PBCliffGameLogic.Instance.WaveTime, new GBRange(0.5f, 1.25f), generator.Controller);
				wave.Speed = speed;
				wave.SegmentLength = 25;
				wave.BurstCount = burstCount;
				wave.SeekData = new PBCliffSeagullSeekData();
				// A very short RotateTime and a one-second seek, with no start rotation.
				wave.SeekData.RotateTime = new GBRange(0.1f);
				wave.SeekData.RotateAcceleration = new GBRange(0);
				wave.SeekData.SeekDelay = new GBRange(0);
				wave.SeekData.SeekDuration = new GBRange(1f);
				wave.SeekData.StartRotation = new GBRange(0);
				return wave;
			}			
		}

		/// <summary>
		/// Fast 600-speed bursts of 3, 5 or 7 with jet trails and a longer warning; no SeekData, so
		/// no seeking.
		/// </summary>
		private class SpeedDemons : PBCliffSeagullWaveGenerator {
			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				string name;
				GBIntSet speedDemonCount;

				if (Level == 1){
					name = "Speed Demons";
					speedDemonCount = new GBIntSet(3);
				} else if (Level == 2) {
					name = "Return of Speed Demons";
					speedDemonCount = new GBIntSet(5);
				} else {
					name = "Speed Demons Extreme";
					speedDemonCount = new GBIntSet(7);
				}

				PBCliffSeagullWaveSingles wave = new PBCliffSeagullWaveSingles(name, generator,
				                                                               PBCliffGameLogic.Instance.WaveTime, 
				                                                               new GBRange(2, 5), generator.Controller);
				wave.Speed = new GBRange(600, 600);
				wave.WarningDelay = 1.5f;
				wave.EnableJetTrails = true;
				wave.BurstCount = speedDemonCount;
				wave.BurstDelay = new GBRange(0.1f, 0.2f);
				return wave;
			}
		}

		private class BlockOfSeagulls : PBCliffSeagullWaveGenerator {
			
			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				
				string name;
				GBRange delay;
				
				// Level changes only the gap after each default 3×3 block: 10, then 3, then 2
				// seconds.
				if (Level == 1) {
					delay = new GBRange(10);
					name = "Block of Seagulls";
				} else if (Level == 2){			
					delay = new GBRange(3);
					name = "Blocks of Seagulls";
				} else {
					delay = new GBRange(2);
					name = "Mucho Blocks of Seagulls";
				}

				PBCliffSeagullWaveBlock wave = new PBCliffSeagullWaveBlock(name, generator,
				                                                                 PBCliffGameLogic.Instance.WaveTime,
				                                                                 delay, generator.Controller);

				wave.Speed = new GBRange(100, 100);
				wave.WarningDelay = 3;
				return wave;
			}
		}

		private class Migration : PBCliffSeagullWaveGenerator {
			
			/// <summary>
			/// Drawn once per recipe instance; it is flipped before each use.
			/// </summary>
			private bool east = new GBRange(1, 100).RandomInt() > 50;
			
			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				
				// Flipped first, so consecutive migrations alternate sides.
				east = !east;
				
				string name;
				int width;
				
				if (Level <= 2) {
					name = east ? "Eastbound" : "Go West, Young Gull";
					width = 2;
				} else {
					name = east ? "Towards The Dawn" : "Ride Into The Sunset";
					width = 4;
				}

				// Fixed 5-second duration and 10-second delay at every level.
				PBCliffSeagullWaveBlock wave = new PBCliffSeagullWaveBlock(name, generator,
				                                                                 5.0f, new GBRange(10f, 10f), generator.Controller);
				
				wave.Speed = new GBRange(100, 200);
				wave.WarningDelay = 3;
				wave.BlockHeight = 5;
				wave.BlockWidth = width;
				// With height 5, every other row: five seagulls across nine rows, unless the
				// height shrinks to keep three points free.
				wave.skipRows = 1;
				wave.col_width = 125.0f;
				wave.RandomDir = false;
				// East means spawning from the left.
				wave.LeftDir = east;

				wave.SeekData = new PBCliffSeagullSeekData();
				wave.SeekData.RotateTime = new GBRange(75, 200);
				wave.SeekData.RotateAcceleration = new GBRange(0);
				wave.SeekData.SeekDelay = new GBRange(0, 0.5f);
				wave.SeekData.SeekDuration = new GBRange(1, 1.85f);
				wave.SeekData.StartRotation = new GBRange(5, 30);
				
				return wave;
			}			
		}

		private class SeagullNecklace : PBCliffSeagullWaveGenerator {
			/// <summary>
			/// Values 1 and 4 appear twice each; the switch maps them to chain style.
			/// </summary>
			private GBIntSet distribution = new GBIntSet(1, 1, 2, 3, 4, 4);
			
			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				
				string name;
				GBRange delay;
				int chainLength;
				
				if (Level == 1) {
					name = "Neclaces";
					delay = new GBRange(6, 8);
					chainLength = 9;
				} else {
					// 1 gives long chains with long gaps, 2 gives long chains with shorter gaps, 3
					// gives short chains, and 4 falls to the fastest short chains.
					switch(distribution.Random()) {
					case 1:
						name = "Neclaces";
						delay = new GBRange(6, 8);
						chainLength = 9;
						break;
					case 2:
						name = "Neclaces";
						delay = new GBRange(2, 4);
						chainLength = 9;
						break;
					case 3:
						name = "Bracelets";
						delay = new GBRange(2, 4);
						chainLength = 5;
						break;
					default:
						name = "Bracelets";
						delay = new GBRange(1, 2);
						chainLength = 5;
						break;
					}
				}
				
				// Coins between the end seagulls, random rows and a new side for each line.
				PBCliffSeagullWaveLine wave = new PBCliffSeagullWaveLine(name, generator,
				                                                               PBCliffGameLogic.Instance.WaveTime, delay,
				                                                               true, chainLength, true, true, generator.Controller);
				wave.Speed = new GBRange(125, 150);
				wave.SegmentLength = 75;
				return wave;
			}
		}

		private class MindTheGaps : PBCliffSeagullWaveGenerator {

			protected override PBCliffSeagullWave InnerGenerate(PBCliffSeagullGenerator generator) {
				GBRange delay;
				
				if (Level == 1) {
					delay = new GBRange(1.25f, 1.25f);
				} else if (Level == 2) {
					delay = new GBRange(0.75f, 0.75f);
				} else {
					delay = new GBRange(0.65f, 0.65f);
				}

				// Pairs of seagulls with no coins, on rows in pool order, from one side for the
				// whole wave.
				PBCliffSeagullWaveLine wave = new PBCliffSeagullWaveLine("Mind the Gaps", generator,
				                                                               PBCliffGameLogic.Instance.WaveTime, delay,
				                                                               false, 2, false, false, generator.Controller);
				wave.Speed = new GBRange(200, 200);
				// Stops after nine pairs even if wave time remains.
				wave.MaxLines = 9;
				return wave;
			}		
		}

		#endregion
	}
}
