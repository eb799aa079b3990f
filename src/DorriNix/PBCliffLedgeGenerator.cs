/*
 * Produces the timed ledge waves for the cliff stage. The constructor caches the ledge, coin and
 * heart pools and the spawn-point pools from the game controller. NextWave keeps a private list of
 * prepared waves. When the list is empty it refills it, choosing what to add by how many refills
 * have already happened, and it hands out one wave per call. Each nested wave type prepares its
 * pools in Start, then yields from SpawnEnemy to place ledges from a point sequence and to drop
 * coins or hearts through the shared base-class coin helper.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rentavel;

namespace DorriNix
{
    public class PBCliffLedgeGenerator
	{
		private PBCliffGameController Controller;
		private PBCliffSpawnPointPools Points;
		private PBCliffLedgePool Enemies;
		private GBSpawnPool CoinSingles;
		private GBSpawnPool CoinPatterns;
		private GBSpawnPool SingleHearts;
		private GBSpawnPool HeartPatterns;
		private List<PBCliffLedgeWave> Waves;
		/// <summary>
		/// Counts how many times Waves has been refilled. NextWave uses it to pick which set of
		/// waves the next refill gets.
		/// </summary>
		private int fillCount;
		/// <summary>
		/// The refill round that gets a lone treasure cave. It is drawn once per generator. Because
		/// it comes from the 4–6 range, it can never collide with the fixed refill rounds 0 and 1.
		/// </summary>
		private int treasureCaveIndex;
		public PBCliffLedgeGenerator( PBCliffGameController controller )
		{
			Controller = controller;
			Points = Controller.SpawnPoints;
			Enemies = Controller.Enemies.Ledges;
			CoinSingles = Controller.Enemies.CoinSingles;
			CoinPatterns = Controller.Enemies.CoinPatterns;
			SingleHearts = Controller.Enemies.HeartSingles;
			HeartPatterns = Controller.Enemies.HeartPatterns;
			Waves = new List<PBCliffLedgeWave>();
			treasureCaveIndex = new GBRange( 4, 6 ).RandomInt();
		}
		#region Waves

		/// <summary>
		/// Shuffles the list in place, then cuts it down to keepCount entries, so a random subset
		/// remains. For example, with 4 waves and keepCount 2, RemoveRange(2, 2) drops the last two
		/// after the shuffle. If keepCount is at least the list size, the list is shuffled but
		/// keeps every entry.
		/// </summary>
		private void ResizeRandom( List<PBCliffLedgeWave> list, int keepCount )
		{
			list.Shuffle();
			if( keepCount >= list.Count )
				return;
			list.RemoveRange( keepCount, list.Count - keepCount );
		}
		/// <summary>
		/// Returns waves one at a time from the end of the list and refills only when the list is
		/// empty. For example, with treasureCaveIndex 5 the sequence is: refill 0 gives one easy
		/// singles wave; refill 1 gives two of slalom, cave, nooks and vertigo; refills 2–4 give
		/// six shuffled waves each; refill 5 gives one treasure cave; every later refill gives six
		/// again.
		/// </summary>
		public PBCliffLedgeWave NextWave()
		{
			if( Waves.Count == 0 )
			{
				if( fillCount == 0 )
				{
					// WaveTime is read when the wave is built, not when it starts playing.
					Waves.Add( CreateEasySingles( GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime ) );
                }
				else if( fillCount == 1 )
				{
					Waves.Add( CreateSlalom() );
					Waves.Add( CreateCave() );
					Waves.Add( CreateNooks() );
					Waves.Add( CreateVertigo() );
					ResizeRandom( Waves, 2 );
				}
				else if( fillCount == treasureCaveIndex )
				{
					Waves.Add( CreateTreasureCave() );
                }
				else
				{
					Waves.Add( CreateSingles( GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime ) );
					Waves.Add( CreateSlalom() );
					Waves.Add( CreateCave() );
					Waves.Add( CreateNooks() );
					Waves.Add( CreateVertigo() );
					Waves.Add( CreateGates() );
					Waves.Shuffle();
                }
				// The counter is incremented only after the branch is chosen. Each comparison
				// above therefore sees the number of refills completed before this one.
				fillCount++;
            }
			return Waves.PopLast();
        }
		/// <summary>
		/// Identical to CreateSingles except for the slower 2.5–3.5 launch delay. Both use coin
		/// chance 20 and skip chance 0, and both hide the wave name.
		/// </summary>
		public PBCliffLedgeWave CreateEasySingles( float duration )
		{
			PBCliffLedgeWave wave = new PBCliffLedgeWaveSingles( "Ledges", this, duration, new GBRange( 2.5f, 3.5f ), 20, 0, Controller );
			wave.ShowDisplayName = false;
			return wave;
		}
		public PBCliffLedgeWave CreateSingles( float duration )
		{
			PBCliffLedgeWave wave = new PBCliffLedgeWaveSingles( "Ledges", this, duration, new GBRange( 1.5f, 2.5f ), 20, 0, Controller );
			wave.ShowDisplayName = false;
			return wave;
		}
		public PBCliffLedgeWave CreateSlalom()
		{
			return new PBCliffLedgeWaveSlalom( "Slalom", this, GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, new GBRange( 3, 3 ), 100, Controller );
		}
		public PBCliffLedgeWave CreateGates()
		{
			return new PBCliffLedgeWaveGates( "Gates", this, GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, new GBRange( 4, 4 ), 50, Controller );
		}
		public PBCliffLedgeWave CreateCave()
		{
			return new PBCliffLedgeWaveCave( "Cave", this, GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, new GBRange( 0.5f, 0.5f ), 10, Controller );
		}
		/// <summary>
		/// Reuses the cave layout and forces coins. With CoinAppearancesChance 100, every roll in
		/// the 0–100 range passes the `&lt;=` test in p_SpawnCoin. A CoinPatternChance of 40
		/// overrides each caller's single/pattern choice: a roll of 40 or below gives a pattern,
		/// and anything higher gives a single.
		/// </summary>
		public PBCliffLedgeWave CreateTreasureCave()
		{
			PBCliffLedgeWave wave = CreateCave();
			wave.DisplayName = "Treasure Cave";
			wave.CoinAppearancesChance = 100;
			wave.CoinPatternChance = 40;
			return wave;
		}
		public PBCliffLedgeWave CreateNooks()
		{
			return new PBCliffLedgeWaveNooks( "Nooks & Crannies", this, GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, new GBRange( 1.5f, 1.5f ), 100, Controller );
		}
		public PBCliffLedgeWave CreateVertigo()
		{
			return new PBCliffLedgeWaveAsteroids( "Vertigo", this, GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveTime, new GBRange( 1, 2 ), 20, Controller );
		}
        public class PBCliffLedgeWaveSingles : PBCliffLedgeWave
        {
            /// <summary>
            /// SkipLedgeChance, HShift and VShift are read by SpawnLedge and copied onto each ledge
            /// it places.
            /// </summary>
            public PBCliffLedgeWaveSingles( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, float skipLedgeChance, IGBCoroutineController controller )
				: base( name, generator, duration, launchDelay, coinChance, controller )
			{
				SkipLedgeChance = skipLedgeChance;
				HShift = new GBRange( 0, 25 );
				VShift = new GBRange( 0, 10 );
			}
            public override GBCoroutine Start()
            {
                // Points are drawn randomly, and the pool is reset once per wave here, not once
                // per spawn.
                Points.Random = true;
                Points.ResetPool();
                Generator.Controller.SpawnPoints.Coins.SetContinuous();
                return base.Start();
            }

            /// <summary>
            /// Splits one launch-delay draw evenly around the coin drop. For example, a draw of 2.0
            /// waits 1.0 before the coin and 1.0 after it. The whole cycle therefore still lasts
            /// one LaunchDelay.
            /// </summary>
            protected override IEnumerator SpawnEnemy()
            {
				SpawnLedge( Points.GetNextPoint(), 200 );
				float delay = LaunchDelay.Random() / 2f;
				yield return new GBWaitForSeconds( delay );
				SpawnCoinPattern();
				yield return new GBWaitForSeconds( delay );
			}
		}
        public class PBCliffLedgeWaveAsteroids : PBCliffLedgeWave
        {
            public PBCliffLedgeWaveAsteroids( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, IGBCoroutineController controller )
                : base( name, generator, duration, launchDelay, coinChance, controller )
            {

            }
            public override GBCoroutine Start()
            {
                Pool.Random = true;
                Points.Random = true;
                Points.ResetPool();
                Generator.Controller.SpawnPoints.Coins.SetContinuous();
                return base.Start();
            }

            protected override IEnumerator SpawnEnemy()
            {
				// SpawnLedge returns null when the ledge is skipped or the pool gives none, so
				// MoveFactor is set only on a real ledge.
				PBCliffLedge ledge = SpawnLedge( Points.GetNextPoint(), 200 );
				if( ledge != null )
					ledge.MoveFactor = new GBRange( 0.5f, 1.5f ).RandomNegate() ;
				float delay = LaunchDelay.Random() / 2f;
				yield return new GBWaitForSeconds( delay );
				SpawnCoinPattern();
				yield return new GBWaitForSeconds( delay );
			}
		}
        public class PBCliffLedgeWaveSlalom : PBCliffLedgeWave
        {
            public PBCliffLedgeWaveSlalom( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, IGBCoroutineController controller )
				: base( name, generator, duration, launchDelay, coinChance, controller )
			{

			}
            public override GBCoroutine Start()
            {
                Pool.Random = false;
                Generator.Controller.SpawnPoints.Coins.SetContinuous();
                return base.Start();
            }

            /// <summary>
            /// Places ledge, coin and ledge on the first three points of a fixed, freshly reset
            /// sequence. All three are moved by the same H_SHIFT_ALL, and the ledges are offset by
            /// ±H_SQUEEZE, which is always 10. For example, a shift of 50 moves the first ledge
            /// +60, the coin +50 and the second ledge +40.
            /// </summary>
            protected override IEnumerator SpawnEnemy()
            {
				float H_SHIFT_ALL = new GBRange( -50, 150 ).Random();
				float H_SQUEEZE = new GBRange( 10, 10 ).Random();
				GBSpawn spawn1 = Pool.CheckoutPooledItem();
				GBSpawn spawn2 = Pool.CheckoutPooledItem();
				Points.Random = false;
				Points.ResetPool();
				spawn1.ActivateSpawn( Points.GetNextPoint(), this );
				// The coin call can return null when its chance roll fails or its pools give
				// nothing, which is why only the coin is null-checked below.
				GBSpawn coin = SpawnSingleCoin( Points.GetNextPoint() );
				spawn2.ActivateSpawn( Points.GetNextPoint(), this );
				spawn1.transform.Translate( H_SHIFT_ALL + H_SQUEEZE, 0, 0 );
				if( coin != null )
					coin.transform.Translate( H_SHIFT_ALL, 0, 0 );
				spawn2.transform.Translate( H_SHIFT_ALL - H_SQUEEZE, 0, 0 );
				yield return new GBWaitForSeconds( LaunchDelay.Random() );
			}
		}
        public class PBCliffLedgeWaveGates : PBCliffLedgeWave
        {
            public PBCliffLedgeWaveGates( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, IGBCoroutineController controller )
				: base( name, generator, duration, launchDelay, coinChance, controller )
			{

			}
            public override GBCoroutine Start()
            {
                Pool.Random = false;
                Generator.Controller.SpawnPoints.Coins.SetContinuous();
                return base.Start();
            }

            /// <summary>
            /// Puts three ledges on random points after a reset, all moved together by H_SHIFT_ALL.
            /// Each also gets a vertical jitter from V_ROUGHNESS. H_ROUGHNESS is 0–0, so it adds no
            /// horizontal jitter.
            /// </summary>
            protected override IEnumerator SpawnEnemy()
            {
				GBRange V_ROUGHNESS = new GBRange( 0, 5 );
				GBRange H_ROUGHNESS = new GBRange( 0, 0 );
				float H_SHIFT_ALL = new GBRange( 0, 25 ).RandomNegate();
				GBSpawn spawn1 = Pool.CheckoutPooledItem();
				GBSpawn spawn2 = Pool.CheckoutPooledItem();
				GBSpawn spawn3 = Pool.CheckoutPooledItem();
				Points.Random = true;
				Points.ResetPool();
				spawn1.ActivateSpawn( Points.GetNextPoint(), this );
				spawn2.ActivateSpawn( Points.GetNextPoint(), this );
				spawn3.ActivateSpawn( Points.GetNextPoint(), this );
				// Distinct z offsets keep the three ledges from sitting at exactly the same depth.
				float z1 = 0;
				float z2 = 0.001f;
				float z3 = 0.002f;
				spawn1.transform.Translate( H_ROUGHNESS.RandomNegate() + H_SHIFT_ALL, V_ROUGHNESS.RandomNegate(), z1 );
				spawn2.transform.Translate( H_ROUGHNESS.RandomNegate() + H_SHIFT_ALL, V_ROUGHNESS.RandomNegate(), z2 );
				spawn3.transform.Translate( H_ROUGHNESS.RandomNegate() + H_SHIFT_ALL, V_ROUGHNESS.RandomNegate(), z3 );
				float delay = LaunchDelay.Random();
				yield return new GBWaitForSeconds( delay );
				SpawnCoinPattern();
				yield return new GBWaitForSeconds( delay );
			}
		}
        public class PBCliffLedgeWaveCave : PBCliffLedgeWave
        {
            public PBCliffLedgeWaveCave( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, IGBCoroutineController controller )
				: base( name, generator, duration, launchDelay, coinChance, controller )
			{

			}
            public override GBCoroutine Start()
            {
                Pool.Random = true;
                Generator.Controller.SpawnPoints.Coins.SetContinuous();
                return base.Start();
            }

            /// <summary>
            /// Uses the first point of the fixed sequence, skips two, then uses the fourth. The two
            /// ledges are pushed 30 units apart in opposite directions, turned ±90 degrees and
            /// darkened. H_ROUGHNESS is 0–0, so only H_EXPAND moves them.
            /// </summary>
            protected override IEnumerator SpawnEnemy()
            {
				GBRange H_ROUGHNESS = new GBRange( 0, 0 );
				float H_EXPAND = 30;
				PBCliffLedge spawn1 = Pool.CheckoutPooledItem();
				PBCliffLedge spawn2 = Pool.CheckoutPooledItem();
				Points.Random = false;
				Points.ResetPool();
				spawn1.ActivateSpawn( Points.GetNextPoint(), this );
				Points.SkipPoints( 2 );
				spawn2.ActivateSpawn( Points.GetNextPoint(), this );
				spawn1.transform.TranslatePosition( H_ROUGHNESS.RandomNegate() - H_EXPAND );
				spawn2.transform.TranslatePosition( H_ROUGHNESS.RandomNegate() + H_EXPAND );
				spawn1.transform.Rotate( 0, 0, 90 );
				spawn2.transform.Rotate( 0, 0, -90 );
				spawn1.Darken();
				spawn2.Darken();
				float delay = LaunchDelay.Random();
				yield return new GBWaitForSeconds( delay );
				SpawnCoinPattern();
				yield return new GBWaitForSeconds( delay );
            }
        }
        public class PBCliffLedgeWaveNooks : PBCliffLedgeWave
        {
            public PBCliffLedgeWaveNooks( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, IGBCoroutineController controller )
				: base( name, generator, duration, launchDelay, coinChance, controller )
			{

			}
            public override GBCoroutine Start()
            {
                Pool.Random = true;
                Generator.Controller.SpawnPoints.Coins.SetContinuous();
                return base.Start();
            }

            /// <summary>
            /// Picks points the same way as the cave (first, then fourth after skipping two) but
            /// does not rotate the ledges. After the first half of the delay, it drops one single
            /// coin on each ledge's own point.
            /// </summary>
            protected override IEnumerator SpawnEnemy()
            {
				PBCliffLedge spawn1 = Pool.CheckoutPooledItem();
				PBCliffLedge spawn2 = Pool.CheckoutPooledItem();
				Points.Random = false;
				Points.ResetPool();
				GBSpawnPoint p1 = Points.GetNextPoint();
				spawn1.ActivateSpawn( p1, this );
				Points.SkipPoints( 2 );
				GBSpawnPoint p2 = Points.GetNextPoint();
				spawn2.ActivateSpawn( p2, this );
				float delay = LaunchDelay.Random();
				yield return new GBWaitForSeconds( delay );
				SpawnSingleCoin( p1 );
				SpawnSingleCoin( p2 );
				yield return new GBWaitForSeconds( delay );
			}
		}
        public class PBCliffLedgeWaveZigZags : PBCliffLedgeWave
        {
            /// <summary>
            /// Alternates the staircase direction on every spawn. Start sets it to true, so each
            /// wave begins with the up-to-right layout.
            /// </summary>
            private bool UpToRight;
            public PBCliffLedgeWaveZigZags( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, IGBCoroutineController controller )
				: base( name, generator, duration, launchDelay, coinChance, controller )
			{

			}
            public override GBCoroutine Start()
            {
                Pool.Random = true;
                Generator.Controller.SpawnPoints.Coins.SetContinuous();

                UpToRight = true;
                return base.Start();
            }

            protected override IEnumerator SpawnEnemy()
            {
				float V_OFFSET = 65;
				float H_OFFSET = -35;
				PBCliffLedge spawn1 = Pool.CheckoutPooledItem();
				PBCliffLedge spawn2 = Pool.CheckoutPooledItem();
				PBCliffLedge spawn3 = Pool.CheckoutPooledItem();
				Points.Random = false;
				Points.ResetPool();
				// Up-to-right uses points 1–3 and raises the second and third ledges by 65 and
				// 130, each moved by H_OFFSET. The other branch skips one point to use 2–4,
				// mirrors the horizontal offset, and raises the first and second ledges instead.
				// This gives a staircase climbing the other way.
				if (UpToRight) 
				{
					spawn1.ActivateSpawn( Points.GetNextPoint(), this );
					spawn2.ActivateSpawn( Points.GetNextPoint(), this );
					spawn3.ActivateSpawn( Points.GetNextPoint(), this );
					spawn2.transform.TranslatePosition( H_OFFSET, V_OFFSET );
					spawn3.transform.TranslatePosition( H_OFFSET, V_OFFSET * 2 );
					spawn1.transform.Rotate( 0, 0, 45 );
					spawn2.transform.Rotate( 0, 0, 45 );
					spawn3.transform.Rotate( 0, 0, 45 );
				}
				else
				{
					Points.SkipPoints( 1 );
					spawn1.ActivateSpawn( Points.GetNextPoint(), this );
					spawn2.ActivateSpawn( Points.GetNextPoint(), this );
					spawn3.ActivateSpawn( Points.GetNextPoint(), this );
					spawn2.transform.TranslatePosition( -H_OFFSET, V_OFFSET );
					spawn1.transform.TranslatePosition( -H_OFFSET, V_OFFSET * 2 );
					spawn1.transform.Rotate( 0, 0, -45 );
					spawn2.transform.Rotate( 0, 0, -45 );
					spawn3.transform.Rotate( 0, 0, -45 );
				}
				UpToRight = !UpToRight;
				float delay = LaunchDelay.Random();
				yield return new GBWaitForSeconds( delay );
				SpawnCoinPattern();
				yield return new GBWaitForSeconds( delay );
			}
		}
		#endregion	// Waves

		/// <summary>
		/// Holds the per-wave settings that the spawn helpers read. By default a wave draws from
		/// the generator's ledge pool and its Ledges4 point pool, and takes its start delay from
		/// the game logic.
		/// </summary>
		public abstract class PBCliffLedgeWave : PBCliffWave
		{
			public PBCliffLedgeWave( string name, PBCliffLedgeGenerator generator, float duration, GBRange launchDelay, float coinChance, IGBCoroutineController controller )
				: base( duration, controller )
			{
                DisplayName = name;
                Generator = generator;
                LaunchDelay = launchDelay;
                Pool = Generator.Enemies;
                Points = Generator.Points.Ledges4;
				CoinAppearancesChance = coinChance;
				StartDelay = GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.WaveStartDelay;
			}
			protected GBRange LaunchDelay
			{
				get;
				private set;
			}
			protected bool Left
			{
				get;
				set;
			}
			protected GBSpawnPointPool Points
			{
				get;
				set;
			}
			protected PBCliffLedgePool Pool
			{
				get;
				private set;
			}
			protected PBCliffLedgeGenerator Generator
			{
				get;
				private set;
			}
            public float CoinAppearancesChance
            {
                get;
                set;
            }
            /// <summary>
            /// A negative value keeps the single/pattern choice made by whichever helper calls
            /// p_SpawnCoin. Zero or more replaces that choice with a percentage roll.
            /// </summary>
            public float CoinPatternChance = -1;
			///<summary>Determines the percentage chance that a given ledge will NOT spawn.</summary>
            public float SkipLedgeChance
            {
                get;
                set;
            }
            public GBRange HShift
            {
                get;
                set;
            }
            public GBRange VShift
            {
                get;
                set;
            }
			/// <summary>
			/// Switches this wave to the Ledges7 point pool for later GetNextPoint calls.
			/// </summary>
			protected void Use7Points()
			{
				Points = Generator.Points.Ledges7;
			}

			protected PBCliffLedge SpawnLedge( GBSpawnPoint point, float speed )
			{   /// <summary>Activates a LedgeSeries if not within skip chance</summary>
				PBCliffLedge ledge = null;
				// A SkipLedgeChance of zero or less always spawns. Otherwise the roll must exceed
				// it. For example, with 30, a roll of 40 spawns and a roll of 20 skips.
				if( SkipLedgeChance <= 0 || UnityEngine.Random.Range( 0f, 100f ) > SkipLedgeChance )
				{
					ledge = Pool.CheckoutPooledItem();
					if( ledge != null )
					{
						// The shift ranges are assigned before ActivateSpawn, so they are already
						// in place when the ledge is activated.
						ledge.HShiftFactor = HShift;
						ledge.VShiftFactor = VShift;
						ledge.ActivateSpawn( point, this );
                    }
				}
                return ledge;
			}
			protected GBSpawn SpawnSingleCoin( GBSpawnPoint point = null )
            {
                return p_SpawnCoin( point, true );
            }

            protected GBSpawn SpawnCoinPattern( GBSpawnPoint point = null )
            {
                return p_SpawnCoin( point, false );
            }


            /// <summary>
            /// Returns null when the appearance roll fails or no pool yields an item. For example,
            /// with chance 20, a roll of 15 spawns and a roll of 25 returns null.
            /// </summary>
            private GBSpawn p_SpawnCoin( GBSpawnPoint point = null, bool singleCoin = false )
            {
                GBSpawn spawn = null;
                if( CoinPatternChance >= 0 )
                {
                    singleCoin = UnityEngine.Random.Range( 0f, 100f ) > CoinPatternChance;
                }

                if( UnityEngine.Random.Range( 0f, 100f ) <= CoinAppearancesChance )
                {
                    // A heart takes the place of a coin when the game logic asks for one. If the
                    // heart pool gives nothing, the coin pools are tried next.
                    if( GBSingletonMonoBehaviour<PBCliffGameLogic>.Instance.CheckSpawnHeart() )
                    {
                        spawn = singleCoin ? Generator.SingleHearts.CheckoutPooledItem() : Generator.HeartPatterns.CheckoutPooledItem();
                    }

                    if( spawn == null )
                    {
                        spawn = singleCoin ? Generator.CoinSingles.CheckoutPooledItem() : Generator.CoinPatterns.CheckoutPooledItem();
                    }

                    if( spawn != null )
                    {
                        // Single drops are marked with the vertical-drop coin type. With no point
                        // given, the next point of the coin spawn-point pool is used.
                        if( singleCoin ) 
                            ((PBCoin)spawn).CoinType = PBCoinType.Cliffs_Drop_Vertical;
                        if( point == null )
                            point = Generator.Controller.SpawnPoints.Coins.GetNextPoint();
                        // Velocity and initial delay are cleared before activation, so a reused
                        // pooled coin does not keep values from an earlier use.
                        if( spawn is PBCoin )
                        {
                            ((PBCoin)spawn).Velocity = new Vector3( 0, 0, 0 );
                            ((PBCoin)spawn).InitialDelay = 0;
                        }
                        spawn.ActivateSpawn( point, this );
                    }
                }

                return spawn;
            }
        }
    }
    /// <summary>
    /// Typing the pool to PBCliffLedge lets waves receive PBCliffLedge directly from
    /// CheckoutPooledItem, without casting.
    /// </summary>
    public class PBCliffLedgePool : GBPool<PBCliffLedge>
	{
		public PBCliffLedgePool() : base()
		{ }
	}
}
