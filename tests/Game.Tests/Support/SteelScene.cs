/*
 * Assembles a working Battle of Steel controller entirely in code. Build runs in a set order:
 * controller, scene root and sounds first, then the hit-effect and missed-sword pools, and only
 * then the enemy pools. That order matters because Enemy copies the controller's hit pools onto
 * each template, and swords also take a missed pool. Every pool gets one inactive template child
 * from Pool, which Item and MissedPool later find again as child 0. All spawn points share the
 * SpawnY row, and the meter's goodies take their places from its chest markers.
 */
using DorriNix;
using PigeonCoopToolkit.Effects.Trails;
using Rentavel;
using UnityEngine;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>
	/// The plainest Game3 scene (Battle of Steel): the controller with its pools of swords, masks
	/// and chests (one blank item each, cloned as needed), the spawn lines below the screen, the
	/// battle meter, the swipe trail and the sounds.
	/// </summary>
	public static class SteelScene
	{
		/// <summary>
		/// The one y used by every line end and spawn point below, so all spawns start on a single
		/// row.
		/// </summary>
		public const float SpawnY = -260f;

		public static PBSteelGameController Build()
		{
			Camera();
			PBSteelGameController c = Obj<PBSteelGameController>("SteelGame");
			c.SceneRoot = Obj("Scene", c.gameObject);
			// Made as its own root object; the controller keeps no reference to it.
			Obj<PBSteelGameLogic>("SteelLogic");
			c.earnHeartClip = Clip("heart");
			c.Swooshes = new[] { Clip("swoosh1"), Clip("swoosh2") };
			c.MovieDialog = new[] { Clip("line1"), Clip("line2") };
			c.SwordSounds = new[] { Clip("clang1"), Clip("clang2"), Clip("clang3") };
			c.RoundTitleText = Obj<EffectManager>("RoundTitle", c.SceneRoot);
			c.Trails = new TrailRenderer_Base[] { Obj<Trail>("Trail", c.SceneRoot) };

			// Must be set before any Enemy call, which copies this reference onto each template.
			c.HitFlashPool = Pool<PBHitFlashPool, PBHitFlash>("HitFlashes", c.SceneRoot, "flash");
			// Sparks never hand themselves back: a few of them, the oldest reused.
			c.HitSparkPool = Pool<PBSteelHitSparkPool, PBSteelSpark>("Sparks", c.SceneRoot, "spark");
			c.HitSparkPool.MaxCapacity = 4;
			c.HitSparkPool.EmptyAction = GBPoolEmptyAction.Recycle;
			// Built ahead of the sword pools because Enemy hands each sword template its missed
			// pool.
			c.MissedSwordPool = MissedPool("MissedSwords", c);
			c.MissedInigosSwordPool = MissedPool("MissedInigoSwords", c);
			// The enemy pools sit outside the scene root, which the game switches on with all its children.
			c.SwordPool = Pool<PBSteelEnemyPool, PBSteelSword>("Swords", c.gameObject, "sword");
			Enemy((PBSteelSword)Item(c.SwordPool), c, c.MissedSwordPool);
			c.InigosSwordPool = Pool<PBSteelEnemyPool, PBSteelInigosSword>("InigoSwords", c.gameObject, "inigo");
			Enemy((PBSteelSword)Item(c.InigosSwordPool), c, c.MissedInigosSwordPool);
			c.MaskPool = Pool<PBSteelEnemyPool, PBSteelMask>("Masks", c.gameObject, "mask");
			// Masks are given null for the missed pool; Enemy applies that argument only to a
			// PBSteelSword.
			Enemy(Item(c.MaskPool), c, null);
			// Unlike the three enemy pools above, the chest pool hangs under SceneRoot and so
			// follows the root's active state.
			c.ChestPool = Pool<PBSteelEnemyPool, PBSteelChest>("Chests", c.SceneRoot, "chest");
			Chest((PBSteelChest)Item(c.ChestPool), c);

			// All three lines pass false for random, including the continuous one with 0 segments;
			// the two 6-segment lines differ only in Reverse.
			c.BottomSpawnPointsRandom = Line("BottomRandom", c.SceneRoot, 0, false, false);
			c.BottomSpawnPointsLeftRight = Line("BottomLeftRight", c.SceneRoot, 6, false, false);
			c.BottomSpawnPointsRightLeft = Line("BottomRightLeft", c.SceneRoot, 6, false, true);
			// One point at the centre, one 100 units out on each side, and two chest points 50
			// units either side of centre.
			c.BottomSpawnPointsCenter = Points("BottomCenter", c.SceneRoot, 0f);
			c.BottomSpawnPointsLeft = Points("BottomLeft", c.SceneRoot, -100f);
			c.BottomSpawnPointsRight = Points("BottomRight", c.SceneRoot, 100f);
			c.BottomSpawnPointsChests = Points("BottomChests", c.SceneRoot, -50f, 50f);

			c.BattleMeter = Meter(c);
			return c;
		}

		/// <summary>
		/// Puts the pool component on its own object, with one child holding a 20 by 80 blank
		/// sprite and a TItem. The child is left inactive, so it serves as a template rather than a
		/// live item. Item and MissedPool both expect it to be child 0.
		/// </summary>
		private static TPool Pool<TPool, TItem>(string name, GameObject parent, string itemName)
			where TPool : Component where TItem : Component
		{
			TPool pool = Obj<TPool>(name, parent);
			GameObject item = Obj(itemName, pool.gameObject);
			item.AddComponent<SpriteRenderer>().sprite = Blank(20, 80);
			item.AddComponent<TItem>();
			item.SetActive(false);
			return pool;
		}

		private static PBSteelEnemyBase Item(PBSteelEnemyPool pool)
		{
			return pool.transform.GetChild(0).GetComponent<PBSteelEnemyBase>();
		}

		/// <summary>
		/// The rect covers the whole texture, the pivot is its centre and the scale is one pixel
		/// per unit. So Blank(20, 80) is 20 by 80 world units, the same size as the collider Enemy
		/// adds.
		/// </summary>
		public static Sprite Blank(int width, int height)
		{
			return Sprite.Create(new Texture2D(width, height), new Rect(0f, 0f, width, height), new Vector2(0.5f, 0.5f), 1f);
		}

		private static void Enemy(PBSteelEnemyBase enemy, PBSteelGameController c, PBSteelMissedSwordPool missed)
		{
			enemy.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20f, 80f);
			enemy.HitFlashPool = c.HitFlashPool;
			enemy.HitSparkPool = c.HitSparkPool;
			// Only a PBSteelSword gets the missed pool and controller; the cast at Inigo's pool
			// shows his sword is one too.
			PBSteelSword sword = enemy as PBSteelSword;
			if (sword != null)
			{
				sword.MissedSwordPool = missed;
				sword.Controller = c;
			}
		}

		/// <summary>
		/// Wired as an enemy with no missed pool, then given coin and award effects, an open sound
		/// and a PBChestAnim built from the chest's own children.
		/// </summary>
		private static void Chest(PBSteelChest chest, PBSteelGameController c)
		{
			Enemy(chest, c, null);
			chest.CoinFountain = Obj<ParticleSystem>("Coins", chest.gameObject);
			chest.AwardText = Obj<EffectManager>("Award", chest.gameObject);
			chest.OpenSound = Clip("open");
			PBChestAnim anim = new PBChestAnim
			{
				Chest_Top_A = Obj("TopA", chest.gameObject),
				Chest_Top_B = Obj("TopB", chest.gameObject),
				Chest_Top_C = Obj("TopC", chest.gameObject),
				Chest_Inside = Obj("Inside", chest.gameObject),
				Chest_Front = Obj("Front", chest.gameObject),
				MagicParticles = Obj<ParticleSystem>("Magic", chest.gameObject),
				Controller = chest,
			};
			// The animation set goes in through MetaScene.SetField under the field name chest.
			MetaScene.SetField(chest, "chest", anim);
		}

		/// <summary>
		/// Each missed pool gets its own Layout object under SceneRoot at (0, -200), which becomes
		/// its template's MissedSwordLayout.
		/// </summary>
		private static PBSteelMissedSwordPool MissedPool(string name, PBSteelGameController c)
		{
			PBSteelMissedSwordPool pool = Pool<PBSteelMissedSwordPool, PBSteelMissedSword>(name, c.SceneRoot, "missed");
			PBSteelMissedSword missed = pool.transform.GetChild(0).GetComponent<PBSteelMissedSword>();
			missed.MissedSwordLayout = Obj("Layout", c.SceneRoot, 0f, -200f).transform;
			missed.MissedSound = Clip("missed");
			return pool;
		}

		/// <summary>A spawn line along the bottom, continuous (0 segments) or in segments.</summary>
		private static GBRangedSpawnPointPool Line(string name, GameObject parent, int segments, bool random, bool reverse)
		{
			GBRangedSpawnPointPool line = Obj<GBRangedSpawnPointPool>(name, parent);
			line.Begin = Obj("Begin", line.gameObject, -130f, SpawnY).transform;
			line.End = Obj("End", line.gameObject, 130f, SpawnY).transform;
			line.SegmentCount = segments;
			line.Random = random;
			line.Reverse = reverse;
			return line;
		}

		private static GBDiscreteSpawnPointPool Points(string name, GameObject parent, params float[] xs)
		{
			GBDiscreteSpawnPointPool pool = Obj<GBDiscreteSpawnPointPool>(name, parent);
			foreach (float x in xs) Obj<GBSpawnPoint>("Point", pool.gameObject, x, SpawnY);
			return pool;
		}

		/// <summary>
		/// The front markers run from x 125 to -125 and the back markers the reverse way. Each
		/// chest marker sits 25 units in from its track's start, at 100 and -100.
		/// </summary>
		private static PBSteelMeter Meter(PBSteelGameController c)
		{
			PBSteelMeter meter = Obj<PBSteelMeter>("BattleMeter", c.SceneRoot, 0f, 200f);
			meter.Footsteps = new[] { Clip("step1"), Clip("step2") };
			meter.FrontStart = Obj("FrontStart", meter.gameObject, 125f);
			meter.FrontEnd = Obj("FrontEnd", meter.gameObject, -125f);
			meter.FrontCollectChest = Obj("FrontChest", meter.gameObject, 100f);
			meter.BackStart = Obj("BackStart", meter.gameObject, -125f);
			meter.BackEnd = Obj("BackEnd", meter.gameObject, 125f);
			meter.BackCollectChest = Obj("BackChest", meter.gameObject, -100f);
			meter.FrontAnim = Obj<Animator>("FrontFigure", meter.gameObject);
			// Each step state names, in its last argument, the idle that follows it. So Play A
			// goes A idle, step A, B idle, and Play B goes step B, back to A idle.
			meter.FrontAnim.runtimeAnimatorController = new RuntimeAnimatorController()
				.AddState("Front Meter Loop A Idle", 1f, true)
				.AddState("Front Meter Step A", 0.2f, false, "Front Meter Loop B Idle")
				.AddState("Front Meter Loop B Idle", 1f, true)
				.AddState("Front Meter Step B", 0.2f, false, "Front Meter Loop A Idle")
				.AddTrigger("Play A", "Front Meter Step A")
				.AddTrigger("Play B", "Front Meter Step B");
			meter.BackAnim = Obj<Animator>("BackFigure", meter.gameObject);
			meter.BackAnim.runtimeAnimatorController = new RuntimeAnimatorController()
				.AddState("Back Meter Loop Idle", 1f, true)
				.AddState("Back Meter Step", 0.2f, false, "Back Meter Loop Idle")
				.AddTrigger("Play A", "Back Meter Step");
			// The goodies stand beside the chest markers, which the meter hides.
			meter.FrontGoodie = Goodie("FrontGoodie", meter.FrontCollectChest, c);
			meter.BackGoodie = Goodie("BackGoodie", meter.BackCollectChest, c);
			return meter;
		}

		private static PBSteelMeterGoodie Goodie(string name, GameObject marker, PBSteelGameController c)
		{
			// Hung on the marker's parent, the meter, at the marker's local x. FrontGoodie
			// therefore sits at 100 and BackGoodie at -100, as siblings of the markers rather than
			// children.
			PBSteelMeterGoodie goodie = Obj<PBSteelMeterGoodie>(name, marker.transform.parent.gameObject, marker.transform.localPosition.x);
			goodie.AppearParticles = Obj<ParticleSystem>("Appear", goodie.gameObject);
			goodie.CollectParticles = Obj<ParticleSystem>("Collect", goodie.gameObject);
			goodie.ChestVisuals = Obj("Chest", goodie.gameObject);
			goodie.HeartVisuals = Obj("Heart", goodie.gameObject);
			goodie.Controller = c;
			return goodie;
		}
	}
}
