/*
 * Builds a bare Shrieking Eels scene in code and returns its controller with every reference set.
 * Build fills the controller's fields one group at a time: roots, sounds and wave effects, three
 * splash animators, Buttercup, the open-water and visible-area colliders, one pool per eel type,
 * and then the spawn-point pools. EelPool gives each pool a single eel that starts inactive, with
 * a head animator, mouth, visibility trigger and coin. Circle and Side only work out where the
 * points go. Both hand each point to Point, which places it and turns it to face the origin, where
 * Buttercup sits.
 */
using System;
using DorriNix;
using Rentavel;
using UnityEngine;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>
	/// The plainest Game1 scene (Shrieking Eels): Buttercup in the middle, the spawn points around
	/// her facing in, one blank eel in each pool, and the open water that counts missed taps.
	/// </summary>
	public static class EelScene
	{
		/// <summary>
		/// Circle points sit this far from the origin. Edge rows sit 20 further out and the single
		/// boss and mothership points 40 further out.
		/// </summary>
		public const float Radius = 260f;
		/// <summary>
		/// These are state names in the head animator that EelPool builds. Bite is where Attack
		/// ends, and Swim is where Retreat and the Reset trigger lead.
		/// </summary>
		public const string Swim = "Swim";
		public const string Bite = "Bite";

		public static PBEelGameController Build()
		{
			// Kit.Screen maps world points through Camera.main, so taps need this camera. An
			// orthographic size of 240 gives a view 480 units tall, and at the 640 by 960 screen
			// that GameTest sets it is 320 wide.
			Camera();
			PBEelGameController c = Obj<PBEelGameController>("EelGame");
			c.SceneRoot = Obj("Scene", c.gameObject);
			// The logic object sits at the top of the hierarchy, not under SceneRoot, and the
			// controller keeps no reference to it.
			Obj<PBEelGameLogic>("EelLogic");
			c.SceneryRoot = Obj("Scenery", c.SceneRoot);
			c.EnemiesRoot = Obj("Enemies", c.SceneRoot);
			c.earnHeartClip = Clip("heart");
			c.BossBattleStinger = Clip("stinger");
			c.MovieDialog = new[] { Clip("line1"), Clip("line2") };
			c.WaveTitleAnim = Obj<EffectManager>("WaveTitle", c.SceneRoot);
			c.WaveDescriptionAnim = Obj<EffectManager>("WaveDescription", c.SceneRoot);
			c.WaveTipAnim = Obj<EffectManager>("WaveTip", c.SceneRoot);

			c.TouchSplashes = Obj<PBSplash>("Splashes", c.SceneRoot);
			// Each splash idles in a loop. The Splash trigger plays a 0.5 second Splash state that
			// returns to Idle.
			for (int i = 0; i < 3; i++)
			{
				Animator splash = Obj<Animator>("Splash" + i, c.TouchSplashes.gameObject);
				splash.runtimeAnimatorController = new RuntimeAnimatorController().AddState("Idle", 1f, true).AddState("Splash", 0.5f, false, "Idle").AddTrigger("Splash", "Splash");
			}

			// This must run before the EelPool calls, because each eel copies c.Buttercup when its
			// pool is built.
			c.Buttercup = Buttercup(c.SceneRoot);
			c.MissedClick = Obj("OpenWater", c.SceneRoot);
			// At z 100 the open water lies behind Buttercup and the eels at z 0, and in front of
			// the visible area at z 200.
			c.MissedClick.transform.position = new Vector3(0f, 0f, 100f);
			// 320 by 480 matches the camera's whole view, so a tap anywhere in view lands on it.
			c.MissedClick.AddComponent<BoxCollider2D>().size = new Vector2(320f, 480f);
			c.MissedClick.AddComponent<PBMissedClick>();
			GameObject visible = Obj("VisibleArea", c.SceneRoot);
			visible.tag = "Eel Head Visible Trigger";
			visible.transform.position = new Vector3(0f, 0f, 200f);
			BoxCollider2D area = visible.AddComponent<BoxCollider2D>();
			// The trigger is 20 units inside each edge of the 320 by 480 view.
			area.size = new Vector2(280f, 440f);
			area.isTrigger = true;
			// Unity reports trigger contacts only when one of the two colliders has a Rigidbody2D,
			// so this lets the eels' Visible triggers meet the area.
			visible.AddComponent<Rigidbody2D>();

			c.Grunts = EelPool("Grunts", c, PBEelType.Grunt);
			c.Children = EelPool("Children", c, PBEelType.Child);
			c.SuperSoldiers = EelPool("SuperSoldiers", c, PBEelType.SuperSoldier);
			c.Boss = EelPool("Boss", c, PBEelType.Boss);

			GameObject points = Obj("SpawnPoints", c.SceneRoot);
			// 15 points over 360 degrees come out 24 degrees apart. The first is at (260, 0).
			c.SpawnPointsCircle15 = Circle("Circle15", points, 15, Radius, 0f, 360f);
			c.SpawnPointsCircle16 = Circle("Circle16", points, 16, Radius, 0f, 360f);
			c.SpawnPointsCircle32 = Circle("Circle32", points, 32, Radius, 0f, 360f);
			c.SpawnPointsCircle16_MissedClick = Circle("Circle16Missed", points, 16, Radius, 0f, 360f);
			// 8 points over 180 degrees come out 22.5 degrees apart, from 0 to 157.5. They lie on
			// the upper half, where y is 0 or more.
			c.SpawnPointsHemisphere = Circle("Hemisphere", points, 8, Radius, 0f, 180f);
			c.SpawnPointBossGrunts = Circle("BossGrunts", points, 8, Radius, 0f, 360f);
			// With x at 0 the row runs across. Five points sit at x = -100, -50, 0, 50, 100 and y
			// = 260.
			c.SpawnPointsTop = Side("Top", points, 0f, Radius, 5);
			c.SpawnPointsBottom = Side("Bottom", points, 0f, -Radius, 5);
			// With x not 0 the row runs up and down: x = -260, with y from -100 to 100.
			c.SpawnPointsLeft = Side("Left", points, -Radius, 0f, 5);
			c.SpawnPointsRight = Side("Right", points, Radius, 0f, 5);
			c.SpawnPointTopEdges = Side("TopEdges", points, 0f, Radius + 20f, 3);
			c.SpawnPointBottomEdges = Side("BottomEdges", points, 0f, -Radius - 20f, 3);
			c.SpawnPointLeftEdges = Side("LeftEdges", points, -Radius - 20f, 0f, 3);
			c.SpawnPointRightEdges = Side("RightEdges", points, Radius + 20f, 0f, 3);
			c.SpawnPointsInvaders = Side("Invaders", points, 0f, Radius, 7);
			// A count of 1 gives offset 0, so this is one point at (0, 300).
			c.SpawnPointsInvadersMothership = Side("Mothership", points, 0f, Radius + 40f, 1);
			c.SpawnPointsFountain = Side("Fountain", points, 0f, -Radius, 3);
			c.SpawnPointBoss = Side("Boss", points, 0f, Radius + 40f, 1);
			c.SpawnPointBoss2 = Side("Boss2", points, 0f, -Radius - 40f, 1);
			// Here x is not 0, so the column branch is taken. With offset 0 the single point is at
			// (-260, -260).
			c.SpawnPointBossBottomLeft = Side("BossBottomLeft", points, -Radius, -Radius, 1);
			return c;
		}

		private static PBButterCup Buttercup(GameObject parent)
		{
			PBButterCup b = Obj<PBButterCup>("Buttercup", parent);
			// The 30 by 30 box and the Rigidbody2D give Buttercup a physics body.
			b.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(30f, 30f);
			b.gameObject.AddComponent<Rigidbody2D>();
			GameObject position = Obj("Position", b.gameObject);
			Obj("Swim", position);
			Obj("Die", position);
			Obj("Resurrect Heart", position).AddComponent<SpriteRenderer>();
			b.ButtercupDieSound = Clip("die");
			b.ButtercupResurrectSound = Clip("resurrect");
			return b;
		}

		/// <summary>
		/// The eel: it swims along its own down axis; its head dives and surfaces as the head
		/// animator's events say, and the mouth bites what it overlaps while attacking.
		/// </summary>
		private static PBEelEnemyPool EelPool(string name, PBEelGameController c, PBEelType type)
		{
			PBEelEnemyPool pool = Obj<PBEelEnemyPool>(name, c.EnemiesRoot);
			GameObject go = Obj("Eel", pool.gameObject);
			PBEelEnemy eel = go.AddComponent<PBEelEnemy>();
			eel.Type = type;
			eel.Buttercup = c.Buttercup;
			eel.AttackSounds = new[] { Clip("attack") };
			eel.ShriekSounds = new[] { Clip("shriek1"), Clip("shriek2") };
			eel.DeathSound = Clip("death");
			eel.StrafeMotion = Obj("Motion", go);

			GameObject head = Obj("Head", eel.StrafeMotion);
			head.AddComponent<SpriteRenderer>().sprite = SteelScene.Blank(24, 24);
			head.AddComponent<BoxCollider2D>().size = new Vector2(24f, 24f);
			eel.HeadAnimator = head.AddComponent<Animator>();
			// Swim loops and sends "Below Water". Attack lasts 0.5 seconds and goes on into the
			// looping Bite, sending "Above Water" on the way. Retreat lasts 0.3 seconds and goes
			// back to Swim, again sending "Below Water".
			eel.HeadAnimator.runtimeAnimatorController = new RuntimeAnimatorController()
				.AddState(Swim, 1f, true).AddEvent(Swim, 0f, "gbAnimationCallback", "Below Water")
				.AddState("Attack", 0.5f, false, Bite).AddEvent("Attack", 0.6f, "gbAnimationCallback", "Above Water")
				.AddState(Bite, 1f, true)
				.AddState("Retreat", 0.3f, false, Swim).AddEvent("Retreat", 0.5f, "gbAnimationCallback", "Below Water")
				.AddTrigger("Attack", "Attack").AddTrigger("Retreat", "Retreat").AddTrigger("Reset", Swim);
			GBMessageSender headSender = head.AddComponent<GBMessageSender>();
			headSender.receiver = eel;
			headSender.sendAnimation = true;

			// The mouth is 14 below the head's centre. Its 8 by 8 box spans y -18 to -10, so it
			// reaches past the head box's lower edge at -12, on the side the eel swims toward.
			GameObject mouth = Obj("Mouth", head, 0f, -14f);
			mouth.tag = "Eel Mouth";
			mouth.AddComponent<BoxCollider2D>().size = new Vector2(8f, 8f);
			mouth.GetComponent<BoxCollider2D>().isTrigger = true;

			eel.VisibleOnscreenCollider = Obj("Visible", head);
			eel.VisibleOnscreenCollider.AddComponent<BoxCollider2D>().size = new Vector2(24f, 24f);
			eel.VisibleOnscreenCollider.GetComponent<BoxCollider2D>().isTrigger = true;
			eel.VisibleOnscreenCollider.AddComponent<GBMessageSender>().receiver = eel;

			// The coin rides on StrafeMotion 20 above the head's centre, on the side away from the
			// mouth, with a circle collider of radius 10.
			PBEelCoin coin = Obj<PBEelCoin>("Coin", eel.StrafeMotion, 0f, 20f);
			coin.gameObject.AddComponent<CircleCollider2D>().radius = 10f;
			coin.CollectedSound = Clip("coin");
			eel.Coins = new[] { coin };
			// The eel is left inactive after it is fully built.
			go.SetActive(false);
			return pool;
		}

		/// <summary>Points on an arc around Buttercup, each turned to swim toward her.</summary>
		private static GBDiscreteSpawnPointPool Circle(string name, GameObject parent, int count, float radius, float fromDeg, float spanDeg)
		{
			GBDiscreteSpawnPointPool pool = Obj<GBDiscreteSpawnPointPool>(name, parent);
			for (int i = 0; i < count; i++)
			{
				// spanDeg * i / count stops one step short of the full span. A 360 degree circle
				// therefore never repeats its first point, and 8 points over 180 end at 157.5
				// rather than 180.
				float a = (fromDeg + spanDeg * i / count) * Mathf.Deg2Rad;
				Point(pool, Mathf.Cos(a) * radius, Mathf.Sin(a) * radius);
			}
			return pool;
		}

		/// <summary>Points in a row across one side, each turned toward the middle.</summary>
		private static GBDiscreteSpawnPointPool Side(string name, GameObject parent, float x, float y, int count)
		{
			GBDiscreteSpawnPointPool pool = Obj<GBDiscreteSpawnPointPool>(name, parent);
			for (int i = 0; i < count; i++)
			{
				// The points spread evenly from -100 to 100 along the row. For a count of 3 they
				// sit at -100, 0 and 100, and a count of 1 puts its one point at the centre.
				float offset = count == 1 ? 0f : -100f + 200f * i / (count - 1);
				// x equal to 0 selects a row across, with x = offset and y fixed. Any other x
				// selects a column, with x fixed and y shifted by the offset.
				Point(pool, x == 0f ? offset : x, x == 0f ? y : offset + y);
			}
			return pool;
		}

		private static void Point(GBDiscreteSpawnPointPool pool, float x, float y)
		{
			// The z angle is Atan2(-x, y). At (0, 260) it is 0, so down (0, -1) already points at
			// the origin. At (260, 0) it is -90 degrees, which turns down into (-1, 0), again
			// toward the origin.
			GBSpawnPoint p = Obj<GBSpawnPoint>("Point", pool.gameObject, x, y);
			// The eel's down axis points at the middle.
			p.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(-x, y) * Mathf.Rad2Deg);
		}
	}
}
