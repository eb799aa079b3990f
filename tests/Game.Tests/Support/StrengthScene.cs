/*
 * Assembles a working Battle of Strength controller in code. Build creates Fezzik and Westley and
 * links them to each other and to the controller. BuildFezzik and BuildWestley then add an
 * Animator on each character's own object, with states, triggers and named events. The meter,
 * tutorial and chest follow under SceneRoot. Every state and trigger string, including the mixed
 * Fezzik and Fezzic spellings, must stay exactly as written to match the names the game code uses.
 */
using DorriNix;
using Rentavel;
using UnityEngine;
using static Game.Tests.Kit;

namespace Game.Tests
{
	/// <summary>
	/// The plainest Game4 scene (Battle of Strength): Fezzik and Westley with animator tables in
	/// place of their clips (states named as the code names them, the events their clips raise),
	/// Fezzik's health meter, the prize chest, the tutorial gloves and the texts.
	/// </summary>
	public static class StrengthScene
	{
		public static PBStrengthGameController Build()
		{
			Camera();
			PBStrengthGameController c = Obj<PBStrengthGameController>("StrengthGame");
			c.SceneRoot = Obj("Scene", c.gameObject);
			Obj<PBStrengthGameLogic>("StrengthLogic");
			c.earnHeartClip = Clip("heart");
			c.ChestOpenStinger = Clip("stinger");
			c.MeterDecreaseSfx = new[] { Clip("meter1"), Clip("meter2") };
			c.MovieDialog = new[] { Clip("line1"), Clip("line2") };
			c.RoundTitleText = Obj<EffectManager>("RoundTitle", c.SceneRoot);
			c.PrizeText = Obj<EffectManager>("PrizeText", c.SceneRoot);

			c.Fezzik = Obj<PBStrengthFezzik>("Fezzik", c.SceneRoot);
			// Westley starts at (0, -150) under the root, and the chest goes at (0, 150).
			c.Westley = Obj<PBStrengthWestley>("Westley", c.SceneRoot, 0f, -150f);
			// The links are made before the Build helpers run, so each character already refers to
			// the other.
			c.Fezzik.Westly = c.Westley;
			c.Westley.Fezzik = c.Fezzik;
			c.Westley.Controller = c;
			BuildFezzik(c.Fezzik);
			BuildWestley(c.Westley);

			// Tweened supplies the object the meter component is added to; Filled and Empty sit at
			// x -90 and 90.
			PBStrengthMeter meter = c.FezzikHealthMeter = Tweened("Meter", c.SceneRoot, In, Out).AddComponent<PBStrengthMeter>();
			meter.Filled = Obj("Filled", meter.gameObject, -90f).transform;
			meter.Empty = Obj("Empty", meter.gameObject, 90f).transform;
			meter.Arrow = Obj("Arrow", meter.gameObject);

			c.Tutorial = Obj<PBStrengthTutorial>("Tutorial", c.SceneRoot);
			c.Tutorial.UpArrow = Obj("UpArrow", c.Tutorial.gameObject);
			c.Tutorial.UpGlove = Tweened("UpGlove", c.Tutorial.gameObject, "SWIPE");
			c.Tutorial.LeftArrow = Obj("LeftArrow", c.Tutorial.gameObject);
			c.Tutorial.LeftGlove = Tweened("LeftGlove", c.Tutorial.gameObject, "SWIPE");
			c.Tutorial.RightArrow = Obj("RightArrow", c.Tutorial.gameObject);
			c.Tutorial.RightGlove = Tweened("RightGlove", c.Tutorial.gameObject, "SWIPE");
			c.Tutorial.TapGlove = Obj("TapGlove", c.Tutorial.gameObject);
			c.Tutorial.TapSymbols = Obj("TapSymbols", c.Tutorial.gameObject);

			PBStrengthChest chest = c.Chest = Obj<PBStrengthChest>("Chest", c.SceneRoot, 0f, 150f);
			chest.CoinFountain = Obj<ParticleSystem>("Coins", chest.gameObject);
			// ParticleSystem.duration is in seconds, so the fountain's cycle lasts one second.
			chest.CoinFountain.duration = 1f;
			chest.ItemAnim = Obj<Animator>("Item", chest.gameObject);
			// Item Hover is the only state here. Peanut and Heart are children of this object, so
			// both move with it.
			chest.ItemAnim.runtimeAnimatorController = new RuntimeAnimatorController().AddState("Item Hover", 1.5f);
			chest.Peanut = Obj("Peanut", chest.ItemAnim.gameObject);
			chest.Heart = Obj("Heart", chest.ItemAnim.gameObject);
			chest.HoverSfx = Clip("hover");
			chest.AnybodyWantAPeanutSfx = Clip("peanut");
			// The same lid, front and particle set as the Steel chest, written through
			// MetaScene.SetField.
			MetaScene.SetField(chest, "chest", new PBChestAnim
			{
				Chest_Top_A = Obj("TopA", chest.gameObject),
				Chest_Top_B = Obj("TopB", chest.gameObject),
				Chest_Top_C = Obj("TopC", chest.gameObject),
				Chest_Inside = Obj("Inside", chest.gameObject),
				Chest_Front = Obj("Front", chest.gameObject),
				MagicParticles = Obj<ParticleSystem>("Magic", chest.gameObject),
				Controller = chest,
			});
			return c;
		}

		/// <summary>
		/// The rock and blink animators each wait in Still until their own Intro trigger. In the
		/// main table, states that name a follower return by themselves: Punch and Missed Punch to
		/// Idle, Start Struggle into the loop, End Struggle to Idle. The rest hold until a trigger
		/// fires. End Struggle (Round Over) leads into Fezzik Defeated, whose event is
		/// EndRoundCallback.
		/// </summary>
		private static void BuildFezzik(PBStrengthFezzik f)
		{
			f.IntroRockSound = Clip("rock");
			f.PunchSwooshSound = Clip("swoosh");
			f.GruntSounds = new[] { Clip("grunt") };
			f.IntroBody = Obj("IntroBody", f.gameObject);
			f.IntroRock = Obj<Animator>("IntroRock", f.gameObject);
			f.IntroRock.runtimeAnimatorController = new RuntimeAnimatorController().AddState("Still", 1f, true).AddState("Rock", 1f).AddTrigger("Intro", "Rock");
			f.IntroBlink = Obj<Animator>("IntroBlink", f.gameObject);
			f.IntroBlink.runtimeAnimatorController = new RuntimeAnimatorController().AddState("Still", 1f, true).AddState("Blink", 1f).AddTrigger("Intro", "Blink");
			// This Animator sits on f's own object, so its named events are aimed at components
			// there, f among them.
			f.gameObject.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController()
				.AddState("Fezzik Waiting", 1f, true)
				.AddState("Fezzik Intro", 2f).AddEvent("Fezzik Intro", 1f, "IntroFinishedCallback")
				.AddState("Fezzik Idle", 1f, true).AddEvent("Fezzik Idle", 0f, "IdleFrame1Callback")
				.AddState("Fezzik Raise Fist", 0.6f)
				.AddState("Fezzik Punch", 0.4f, false, "Fezzik Idle").AddEvent("Fezzik Punch", 0.5f, "TriggerPunchedWestleyCallback")
				.AddState("Fezzik Missed Punch", 0.4f, false, "Fezzik Idle")
				.AddState("Fezzic Both Arms Up", 0.5f)
				.AddState("Fezzik Hugged", 0.3f)
				.AddState("Fezzik Start Struggle", 0.3f, false, "Fezzic Struggle Loop")
				.AddState("Fezzic Struggle Loop", 0.5f, true)
				.AddState("Fezzik End Struggle", 0.3f, false, "Fezzik Idle")
				.AddState("Fezzik Defeated", 0.6f).AddEvent("Fezzik Defeated", 1f, "EndRoundCallback")
				.AddTrigger("Intro", "Fezzik Intro").AddTrigger("Idle", "Fezzik Idle")
				.AddTrigger("Raise Fist", "Fezzik Raise Fist").AddTrigger("Do Punch", "Fezzik Punch")
				.AddTrigger("Do Missed Punch", "Fezzik Missed Punch").AddTrigger("Hugged", "Fezzik Hugged")
				.AddTrigger("Both Arms Up", "Fezzic Both Arms Up").AddTrigger("Start Struggle", "Fezzik Start Struggle")
				.AddTrigger("End Struggle", "Fezzik End Struggle").AddTrigger("End Struggle (Round Over)", "Fezzik Defeated");
		}

		/// <summary>
		/// Wes Waiting holds until Intro, which plays once into Wes Idle. Wes Attack has no
		/// follower; it raises TriggerFezzicStruggleCallback and holds until End Attack plays Wes
		/// Attack End back to idle. A punch plays either in one piece, Get Punched Full, or in two,
		/// with Get Punched Start holding until Get Punched End.
		/// </summary>
		private static void BuildWestley(PBStrengthWestley w)
		{
			w.PunchedSound = new[] { Clip("punched") };
			w.AvoidPunchSound = Clip("avoid");
			w.RollSound = Clip("roll");
			w.HugSound = Clip("hug");
			w.LandOnGroundSound = Clip("land");
			w.FootstepsSound = new[] { Clip("step") };
			w.gameObject.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController()
				.AddState("Wes Waiting", 1f, true)
				.AddState("Wes Intro", 1f, false, "Wes Idle")
				.AddState("Wes Idle", 1f, true)
				.AddState("Wes Avoid", 0.4f, false, "Wes Idle")
				.AddState("Wes Hug", 0.4f, false, "Wes Idle").AddEvent("Wes Hug", 0.5f, "TriggerFezzicHugCallback")
				.AddState("Wes Attack", 0.4f).AddEvent("Wes Attack", 1f, "TriggerFezzicStruggleCallback")
				.AddState("Wes Attack End", 0.3f, false, "Wes Idle")
				.AddState("Wes Get Punched Full", 0.6f, false, "Wes Idle")
				.AddState("Wes Get Punched Start", 0.4f)
				.AddState("Wes Get Punched End", 0.4f, false, "Wes Idle")
				.AddTrigger("Intro", "Wes Intro").AddTrigger("Avoid", "Wes Avoid").AddTrigger("Hug", "Wes Hug")
				.AddTrigger("Start Attack", "Wes Attack").AddTrigger("End Attack", "Wes Attack End")
				.AddTrigger("Get Punched Full", "Wes Get Punched Full").AddTrigger("Get Punched Start", "Wes Get Punched Start")
				.AddTrigger("Get Punched End", "Wes Get Punched End");
		}
	}
}
