/*
 * Builds a minimal Game2 scene in code around one PBCliffGameController. Build makes the camera
 * and the controller, then wires each reference it sets on the controller, scroller, Westly,
 * Fezzik and input. It then places the spawn lines and calls BuildEnemies. Helpers Line and Points
 * make the spawn pools, and Item makes a template for the pools: a blank sprite with a trigger
 * collider of the same size, left inactive. Coin, Group and Particles build on it or mirror it for
 * the collectables, patterns and dust. Positions are in scene units around the origin, with Top as
 * the shared upper row.
 */
using System.Collections.Generic;
using DorriNix;
using PigeonCoopToolkit.Effects.Trails;
using Rentavel;
using UnityEngine;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>
	/// The plainest Game2 scene (Cliffs of Insanity): the scrolling cliff and rope, Westly on the
	/// rope with his hit and pick-up colliders, Fezzik above, the spawn lines off the screen's
	/// edges and one blank item in each pool of ledges, rocks, seagulls, coins and hearts.
	/// </summary>
	public static class CliffScene
	{
		/// <summary>
		/// Shared height of the boulder line, the coin line and every ledge point, so all of them
		/// start on the same row.
		/// </summary>
		public const float Top = 280f;

		public static PBCliffGameController Build()
		{
			Camera cam = Camera();
			cam.gameObject.AddComponent<GBAspectSelector>();
			PBCliffGameController c = Obj<PBCliffGameController>("CliffGame");
			c.SceneRoot = Obj("Scene", c.gameObject);
			Obj<PBCliffGameLogic>("CliffLogic");
			c.Scenery = Obj("Scenery", c.SceneRoot);
			c.IntroSfx = Clip("intro");
			c.ChaseClips = new[] { Clip("chase1"), Clip("chase2") };
			c.earnHeartClip = Clip("heart");
			c.WaveText = Obj<EffectManager>("WaveText", c.SceneRoot);
			// Both intro animators loop in Waiting until Start_Intro fires, then play a two-second
			// Intro.
			c.WestlyIntroAnimator = Intro("WestlyIntro", c.SceneRoot, 2f);
			c.BoatIntroAnimator = Intro("BoatIntro", c.SceneRoot, 2f);
			c.Scroller = Scroller(c.Scenery);
			c.Westly = Westly(c.SceneRoot);
			c.Fezzik = Fezzik(c);
			// The input gets Westly, Fezzik, the rope group and the rope's bottom point, taken
			// from the scroller built just above.
			c.Input = Obj<PBCliffInput>("Input", c.SceneRoot);
			c.Input.Westly = c.Westly.gameObject;
			c.Input.Fezzik = c.Fezzik.gameObject;
			c.Input.Rope = c.Scroller.RopeGroup;
			c.Input.RopeEnd = c.Scroller.RopeBottom;
			// The input limits are scene points: the upper limit at y 100, the chase limit at 60,
			// and the sides at x -140 and 140.
			c.Input.UpperLimit = Obj("UpperLimit", c.SceneRoot, 0f, 100f);
			c.Input.Fezzik_Chase_Limit = Obj("ChaseLimit", c.SceneRoot, 0f, 60f);
			c.Input.LeftLimit = Obj("LeftLimit", c.SceneRoot, -140f, 0f);
			c.Input.RightLimit = Obj("RightLimit", c.SceneRoot, 140f, 0f);

			// Seagulls come from vertical lines at x -200 and 200, spanning y -100 to 200.
			// Boulders and coins come from a line at Top across -130 to 130. Ledges use fixed
			// pools of 4 or 7 points.
			c.SpawnPoints = new PBCliffSpawnPointPools
			{
				Seagulls_Left = Line("SeagullsLeft", c.SceneRoot, -200f, -100f, -200f, 200f),
				Seagulls_Right = Line("SeagullsRight", c.SceneRoot, 200f, -100f, 200f, 200f),
				Ledges4 = Points("Ledges4", c.SceneRoot, 4),
				Ledges7 = Points("Ledges7", c.SceneRoot, 7),
				Boulders = Line("Boulders", c.SceneRoot, -130f, Top, 130f, Top),
				Coins = Line("Coins", c.SceneRoot, -130f, Top, 130f, Top),
			};
			BuildEnemies(c);
			return c;
		}

		private static Animator Intro(string name, GameObject parent, float seconds)
		{
			Animator a = Obj<Animator>(name, parent);
			a.runtimeAnimatorController = new RuntimeAnimatorController()
				.AddState("Waiting", 1f, true).AddState("Intro", seconds).AddTrigger("Start_Intro", "Intro");
			return a;
		}

		private static GameObject Strip(string name, GameObject parent, float y)
		{
			GameObject s = Obj(name, parent, 0f, y);
			// The strip is 320 by 600 and carries the blank sprite, without a collider.
			s.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(320, 600);
			return s;
		}

		private static PBCliffScroller Scroller(GameObject scenery)
		{
			PBCliffScroller s = Obj<PBCliffScroller>("Scroller", scenery);
			s.CliffGroup = Obj("Cliffs", s.gameObject);
			// Each of the cliff and rope groups holds two strips, 550 apart, one above the other.
			s.Cliffs = new List<GameObject> { Strip("CliffA", s.CliffGroup, 550f), Strip("CliffB", s.CliffGroup, 0f) };
			s.RopeGroup = Obj("Rope", s.gameObject);
			s.Rope = new List<GameObject> { Strip("RopeA", s.RopeGroup, 550f), Strip("RopeB", s.RopeGroup, 0f) };
			s.RopeBottom = Obj("RopeBottom", s.gameObject, 0f, -300f);
			s.BackgroundA = Obj("BackgroundA", s.gameObject);
			s.BackgroundB = Obj("BackgroundB", s.gameObject);
			s.BackgroundC = Obj("BackgroundC", s.gameObject);
			// The endless-scroll trigger sits at y -200, below Westly's climb spot at -120.
			s.TriggerEndlessScrollers = Obj("Trigger", s.gameObject, 0f, -200f);
			s.WestlyClimbPlacement = Obj("ClimbPlacement", s.gameObject, 0f, -120f);
			return s;
		}

		private static PBCliffWestly Westly(GameObject parent)
		{
			GameObject go = Obj("Westly", parent, 0f, -120f);
			go.AddComponent<Rigidbody2D>();
			Animator a = go.AddComponent<Animator>();
			// Idle and Climb loop. Hit lasts half a second, does not loop and names Climb as its
			// follow-on. HitAnimationComplete sits at 1 on Hit and StartClimbSfxCallback at 0 on
			// Climb.
			a.runtimeAnimatorController = new RuntimeAnimatorController()
				.AddState("Idle", 1f, true).AddState("Climb", 0.5f, true).AddState("Hit", 0.5f, false, "Climb")
				.AddEvent("Hit", 1f, "HitAnimationComplete").AddEvent("Climb", 0f, "StartClimbSfxCallback")
				.AddTrigger("Climb", "Climb").AddTrigger("Hit", "Hit");
			PBCliffWestly w = go.AddComponent<PBCliffWestly>();
			w.DamagedSound = Clip("ouch");
			w.ClimbSfx = new[] { Clip("climb1"), Clip("climb2") };
			w.HitCollidersObject = Obj("HitColliders", go);
			// The hit and collection boxes sit on child objects, each with a GBMessageSender whose
			// receiver is w. The 20 by 40 hit box is solid, and the 40 by 50 collector is a
			// trigger.
			w.HitCollidersObject.AddComponent<BoxCollider2D>().size = new Vector2(20f, 40f);
			w.HitCollidersObject.AddComponent<GBMessageSender>().receiver = w;
			w.CollectionColliderObject = Obj("Collector", go);
			w.CollectionColliderObject.AddComponent<BoxCollider2D>().size = new Vector2(40f, 50f);
			w.CollectionColliderObject.GetComponent<BoxCollider2D>().isTrigger = true;
			w.CollectionColliderObject.AddComponent<GBMessageSender>().receiver = w;
			return w;
		}

		private static PBCliffFezzik Fezzik(PBCliffGameController c)
		{
			// Fezzik starts at y 320, the same height as OffScreenLimit, and OnScreenLimit sits
			// lower at 170.
			PBCliffFezzik f = Obj<PBCliffFezzik>("Fezzik", c.SceneRoot, 0f, 320f);
			f.Controller = c;
			f.Anim = Obj("Anim", f.gameObject);
			f.Anim.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController().AddState("Climb", 1f, true);
			f.ClimbSfx = f.gameObject.AddComponent<AudioSource>();
			// The climb sound is a two-second clip that does not start on awake.
			f.ClimbSfx.clip = Clip("fezzik climb", 2f);
			f.ClimbSfx.playOnAwake = false;
			f.OnScreenLimit = Obj("OnScreen", c.SceneRoot, 0f, 170f);
			f.OffScreenLimit = Obj("OffScreen", c.SceneRoot, 0f, 320f);
			// The coin drop point is a child 30 below Fezzik, so it moves with him.
			Obj<GBSpawnPoint>("CoinDrop", f.gameObject, 0f, -30f);
			return f;
		}

		private static GBRangedSpawnPointPool Line(string name, GameObject parent, float x0, float y0, float x1, float y1)
		{
			GBRangedSpawnPointPool line = Obj<GBRangedSpawnPointPool>(name, parent);
			line.Begin = Obj("Begin", line.gameObject, x0, y0).transform;
			line.End = Obj("End", line.gameObject, x1, y1).transform;
			// Each line pool is split into 5 segments between Begin and End.
			line.SegmentCount = 5;
			return line;
		}

		private static GBDiscreteSpawnPointPool Points(string name, GameObject parent, int count)
		{
			GBDiscreteSpawnPointPool pool = Obj<GBDiscreteSpawnPointPool>(name, parent);
			// Points are spread evenly from x -120 to 120 at Top, so 4 points give -120, -40, 40,
			// 120. This spacing needs count of at least 2.
			for (int i = 0; i < count; i++) Obj<GBSpawnPoint>("Point", pool.gameObject, -120f + 240f * i / (count - 1), Top);
			return pool;
		}

		private static T Item<T>(GameObject pool, string name, int width, int height) where T : Component
		{
			GameObject go = Obj(name, pool);
			go.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(width, height);
			go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
			go.GetComponent<BoxCollider2D>().isTrigger = true;
			T item = go.AddComponent<T>();
			// The template is deactivated after its component is added, so it stays hidden until a
			// pool hands it out.
			go.SetActive(false);
			return item;
		}

		private static PBCoin Coin(GameObject parent, string name, PBCollectableType type, PBCoinType coinType)
		{
			PBCoin coin = Item<PBCoin>(parent, name, 16, 16);
			coin.Type = type;
			coin.CoinType = coinType;
			coin.CollectedSound = Clip("coin");
			return coin;
		}

		private static void BuildEnemies(PBCliffGameController c)
		{
			GameObject root = Obj("Enemies", c.gameObject);
			// The same PBCliffEnemyPools object is assigned to the controller and filled through
			// e.
			PBCliffEnemyPools e = c.Enemies = new PBCliffEnemyPools();
			e.RockSmokeParticlesSmall = Particles("SmokeSmall", root);
			e.RockSmokeParticlesBig = Particles("SmokeBig", root);

			e.SeagullWarningSprites = Obj<GBGenericObjectPool>("Warnings", root);
			// One warning template is shared by the seagulls through gull.WarningSprites.
			Item<GBGenericPooledItem>(e.SeagullWarningSprites.gameObject, "Warning", 20, 20);

			e.Seagulls = Obj<PBCliffSeagullPool>("Seagulls", root);
			PBCliffSeagull gull = Item<PBCliffSeagull>(e.Seagulls.gameObject, "Seagull", 30, 20);
			// The seagull's only animator state is named "Seagull Fly" and loops every half
			// second.
			gull.gameObject.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController().AddState("Seagull Fly", 0.5f, true);
			Obj<Trail>("JetTrail", gull.gameObject);
			gull.WarningSprites = e.SeagullWarningSprites;
			gull.WarningSounds = new[] { Clip("caw") };
			gull.JetTrailSound = Clip("jet");
			// The seagull is given Westly's object.
			gull.Westly = c.Westly.gameObject;

			e.Ledges = Obj<PBCliffLedgePool>("Ledges", root);
			Item<PBCliffLedge>(e.Ledges.gameObject, "Ledge", 60, 20);

			e.Boulders = Obj<PBCliffRockPool>("Boulders", root);
			PBCliffRock rock = Item<PBCliffRock>(e.Boulders.gameObject, "Rock", 30, 30);
			rock.CometTrail = Obj<Trail>("CometTrail", rock.gameObject);
			rock.RockTrail = Obj<Trail>("RockTrail", rock.gameObject);
			// Rocks take stumble dust from the small smoke pool. The big pool is built but not
			// given to the rock here.
			rock.StumbleDustPool = e.RockSmokeParticlesSmall;
			rock.StumbleSound1 = Clip("stumble1");
			rock.StumbleSound2 = Clip("stumble2");
			rock.CometSound1 = Clip("comet1");
			rock.CometSound2 = Clip("comet2");

			e.CoinSingles = Obj<GBSpawnPool>("CoinSingles", root);
			// Single coins and bouncing coins differ only in their PBCoinType, while single hearts
			// reuse the vertical-drop type.
			Coin(e.CoinSingles.gameObject, "Coin", PBCollectableType.Coin, PBCoinType.Cliffs_Drop_Vertical);
			e.CoinBouncers = Obj<GBSpawnPool>("CoinBouncers", root);
			Coin(e.CoinBouncers.gameObject, "Coin", PBCollectableType.Coin, PBCoinType.Cliffs_Drop_Stumble);
			e.HeartSingles = Obj<GBSpawnPool>("HeartSingles", root);
			Coin(e.HeartSingles.gameObject, "Heart", PBCollectableType.Heart, PBCoinType.Cliffs_Drop_Vertical);
			e.CoinPatterns = Group("CoinPatterns", root, PBCollectableType.Coin);
			e.HeartPatterns = Group("HeartPatterns", root, PBCollectableType.Heart);
		}

		private static GBSpawnPool Group(string name, GameObject root, PBCollectableType type)
		{
			GBSpawnPool pool = Obj<GBSpawnPool>(name, root);
			GameObject group = Obj("Pattern", pool.gameObject);
			group.AddComponent<PBCoinGroup>();
			// A pattern is three active items under one PBCoinGroup. Only the group object is
			// deactivated, so a spawned pattern shows all three at once.
			for (int i = 0; i < 3; i++) Coin(group, "Item" + i, type, PBCoinType.Cliffs_Drop_Vertical).gameObject.SetActive(true);
			group.SetActive(false);
			return pool;
		}

		private static GBParticleSystemPool Particles(string name, GameObject root)
		{
			GBParticleSystemPool pool = Obj<GBParticleSystemPool>(name, root);
			GameObject item = Obj("Dust", pool.gameObject);
			// Each dust item is a half-second particle system with a GBPooledParticleSystem, and
			// the item is left inactive for the pool.
			item.AddComponent<ParticleSystem>().duration = 0.5f;
			item.AddComponent<GBPooledParticleSystem>();
			item.SetActive(false);
			return pool;
		}
	}
}
