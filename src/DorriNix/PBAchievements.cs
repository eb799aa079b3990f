/*
 * Defines a single shared achievement registry. One lazily created PBAchievements owns five
 * PBAchievementGroup objects in AllGroups: index 0 is a meta group and indices 1 to 4 are four
 * game groups. Each group holds a fixed list of PBAchievement entries built from constant text,
 * quote, type and goal values. Totals are found by walking AllGroups and summing each group's
 * per-item checks, optionally skipping the meta group. In a game group only one achievement is
 * active at a time: the first one flagged for the game-over screen, otherwise the first one still
 * locked. Unlocking reports an "Award" analytics event and, when notification is asked for, sets
 * the flag that the game-over lookups later read and clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rentavel;


namespace DorriNix
{
	/// <summary>
	/// Root of the achievement preferences, built with the key prefix "PB-Award-". Reach it through
	/// Instance rather than new, because the constructor builds every group and calls Save each
	/// time it runs.
	/// </summary>
	public class PBAchievements: GBPrefs
	{
		/// <summary>
		/// Lock object for the double-checked creation in Instance. It is static so it exists
		/// before any instance does.
		/// </summary>
		private static object syncRoot = new object();
		public PBMetaAchievements Meta_Achievements;
		public PBGame1Achievements Game1_Achievements;
		public PBGame2Achievements Game2_Achievements;
		public PBGame3Achievements Game3_Achievements;
		public PBGame4Achievements Game4_Achievements;
		/// <summary>
		/// Order matters here: index 0 is the meta group and indices 1 to 4 are games 1 to 4.
		/// AchievementCount, EarnedCount and GetGame all depend on this layout.
		/// </summary>
		private PBAchievementGroup[] AllGroups;

		public PBAchievements() : base("PB-Award-")
		{
			// Each group gets its own prefix and this object as parent. The meta group passes
			// false for oneActiveAtATime internally, and the game groups pass true.
			Meta_Achievements = new PBMetaAchievements("G0-", this);
			Game1_Achievements = new PBGame1Achievements("G1-",this);
			Game2_Achievements = new PBGame2Achievements("G2-",this);
			Game3_Achievements = new PBGame3Achievements("G3-",this);
			Game4_Achievements = new PBGame4Achievements("G4-",this);
			AllGroups = new PBAchievementGroup[] 
			{
				Meta_Achievements,
				Game1_Achievements, 
				Game2_Achievements, 
				Game3_Achievements, 
				Game4_Achievements, 
			};

			// Called last, after every group and achievement has been constructed and AllGroups is
			// filled.
			Save();
		}

		/// <summary>
		/// Attaches listener to AchievementEarned on every achievement in AllGroups. Removing
		/// before adding makes the call repeatable: with C# delegates, -= drops one existing copy
		/// or does nothing. So calling this twice still leaves a single subscription, and the
		/// listener fires once per earn.
		/// </summary>
		public void SubscribeAchievementsListener(EventHandler listener)
		{
			for(int groupNo = 0; groupNo < AllGroups.Length; groupNo++)
			{
				PBAchievementGroup group = AllGroups[groupNo];
				// GetAchievement is 1-based, hence i+1 for the 0-based loop index; i = 0 fetches
				// the first item.
				for(int i = 0; i < group.AchievementCount(); i++)
				{
					group.GetAchievement(i+1).AchievementEarned -= listener;
					group.GetAchievement(i+1).AchievementEarned += listener;
				}
			}
		}

		/// <summary>
		/// Detaches listener from every achievement in AllGroups. An achievement where it was never
		/// attached is left unchanged, since -= with a delegate not in the list does nothing.
		/// </summary>
		public void UnsubscribeAchievementsListener(EventHandler listener)
		{
			for(int groupNo = 0; groupNo < AllGroups.Length; groupNo++)
			{
				PBAchievementGroup group = AllGroups[groupNo];
				for(int i = 0; i < group.AchievementCount(); i++)
				{
					group.GetAchievement(i+1).AchievementEarned -= listener;
				}
			}
		}

		/// <summary>
		/// Sums the item counts of the groups. With gameAwardsOnly the loop starts at 1 and skips
		/// the meta group. With the six meta and five-per-game achievements built here, the result
		/// is 26, or 20 when only game awards are counted.
		/// </summary>
		public int AchievementCount(bool gameAwardsOnly = false)
		{
			int count = 0;
			for(int groupNo = gameAwardsOnly ? 1 : 0; groupNo < AllGroups.Length; groupNo++)
			{
				count += AllGroups[groupNo].AchievementCount();
			}
			return count;
		}

		/// <summary>
		/// Same walk as AchievementCount, but adds each group's unlocked items. gameAwardsOnly
		/// again skips index 0, the meta group.
		/// </summary>
		public int EarnedCount(bool gameAwardsOnly = false)
		{
			int count = 0;
			for(int groupNo = gameAwardsOnly ? 1 : 0; groupNo < AllGroups.Length; groupNo++)
			{
				count += AllGroups[groupNo].EarnedCount();
			}
			return count;
		}

		/// <summary>
		/// Totals the items reporting IsNew across all groups, meta group included. There is no
		/// game-only option here.
		/// </summary>
		public int NewCount()
		{
			int count = 0;
			for(int groupNo = 0; groupNo < AllGroups.Length; groupNo++)
			{
				count += AllGroups[groupNo].NewCount();
			}
			
			return count;
		}
		
		/// <summary>
		/// Returns the group at the raw AllGroups index, so 0 is the meta group and 1 to 4 are
		/// games 1 to 4. Any other value throws IndexOutOfRangeException.
		/// </summary>
		public PBAchievementGroup GetGame(int ordinal)
		{
			return AllGroups[ordinal];
		}

		#region Groups

		/// <summary>
		/// Achievements built with oneActiveAtATime false, so every one of them is active at once.
		/// Each also has sendGamePlayCount turned off, so its award event carries no play count.
		/// </summary>
		public class PBMetaAchievements : PBAchievementGroup
		{
			/// <summary>
			/// Each achievement is described by a text, quote, type and goal constant. The goal
			/// becomes the last argument of the GBValidatedInt created for that achievement.
			/// </summary>
			private const String Achievement01_TEXT  = "Post a Review";
			private const String Achievement01_QUOTE = "Hello.";
			private const GBAchievementType Achievement01_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement01_GOAL = 1;
			private const String Achievement02_TEXT  = "???";
			private const String Achievement02_QUOTE = "Have fun storming the castle!";
			private const GBAchievementType Achievement02_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement02_GOAL = 1;

			private const String Achievement03_TEXT = "Use {0} Miracle Pill";
			private const String Achievement03_QUOTE = "I'm your wife!";
			private const GBAchievementType Achievement03_TYPE = GBAchievementType.Cumulative;
			private const int Achievement03_GOAL = 1;
			private const String Achievement04_TEXT = "Like us on Facebook!";
			private const String Achievement04_QUOTE = "Mawwige...";
			private const GBAchievementType Achievement04_TYPE = GBAchievementType.Cumulative;
			private const int Achievement04_GOAL = 1;
			private const String Achievement05_TEXT = "Visit Miracle Max";
			private const String Achievement05_QUOTE = "A nice MLT...";
			private const GBAchievementType Achievement05_TYPE = GBAchievementType.Cumulative;
			private const int Achievement05_GOAL = 1;
			private const String Achievement06_TEXT = "Follow us on Twitter!";
			private const String Achievement06_QUOTE = "Everybody Move!";
			private const GBAchievementType Achievement06_TYPE = GBAchievementType.Cumulative;
			private const int Achievement06_GOAL = 1;
 
			public PBAchievement Achievement01;
			public PBAchievement Achievement02;
			public PBAchievement Achievement03;
			public PBAchievement Achievement04;
			public PBAchievement Achievement05;
			public PBAchievement Achievement06;
			
			public PBMetaAchievements(String keyPrefix, GBValidatedPref parent) : base(keyPrefix, false, parent)
			{
				// Each achievement gets its own key prefix and a GBValidatedInt keyed by its
				// number, with the goal as the last argument. The group passes itself as parent.
				Achievement01 = new PBAchievement("1-", new GBValidatedInt("1", 0, 0, Achievement01_GOAL), Achievement01_TEXT, Achievement01_TYPE, Achievement01_QUOTE, this);
				Achievement02 = new PBAchievement("2-", new GBValidatedInt("2", 0, 0, Achievement02_GOAL), Achievement02_TEXT, Achievement02_TYPE, Achievement02_QUOTE, this);
				Achievement03 = new PBAchievement("3-", new GBValidatedInt("3", 0, 0, Achievement03_GOAL), Achievement03_TEXT, Achievement03_TYPE, Achievement03_QUOTE, this);
				Achievement04 = new PBAchievement("4-", new GBValidatedInt("4", 0, 0, Achievement04_GOAL), Achievement04_TEXT, Achievement04_TYPE, Achievement04_QUOTE, this);
				Achievement05 = new PBAchievement("5-", new GBValidatedInt("5", 0, 0, Achievement05_GOAL), Achievement05_TEXT, Achievement05_TYPE, Achievement05_QUOTE, this);
				Achievement06 = new PBAchievement("6-", new GBValidatedInt("6", 0, 0, Achievement06_GOAL), Achievement06_TEXT, Achievement06_TYPE, Achievement06_QUOTE, this);

				// With the flag false, Unlock sends its analytics event with a null value instead
				// of reading the PlayCount of PBSaveData's current game.
				Achievement01.sendGamePlayCount = false;
				Achievement02.sendGamePlayCount = false;
				Achievement03.sendGamePlayCount = false;
				Achievement04.sendGamePlayCount = false;
				Achievement05.sendGamePlayCount = false;
				Achievement06.sendGamePlayCount = false;

				// This order fixes the 1-based ordinals that GetAchievement uses and the order in
				// which GetActiveAchievement scans.
				AddAchievements(new PBAchievement[]{ Achievement01, Achievement02, Achievement03, Achievement04, Achievement05, Achievement06 });
			}
		}
			
		/// <summary>
		/// Game 1's list, at index 1 in AllGroups. Like every game group it passes true for
		/// oneActiveAtATime. IsActive then holds only for the achievement GetActiveAchievement
		/// picks, normally the first still locked in the order added.
		/// </summary>
		public class PBGame1Achievements : PBAchievementGroup
		{
			private const String Achievement01_TEXT = "Bash {0} Eels";
			private const String Achievement01_QUOTE = "Those are the Shrieking Eels.";
			private const GBAchievementType Achievement01_TYPE = GBAchievementType.Cumulative;
			private const int Achievement01_GOAL = 100;


			private const String Achievement02_TEXT = "Defeat the first Boss Eel";
			private const String Achievement02_QUOTE = "They always grow louder...";
			private const GBAchievementType Achievement02_TYPE = GBAchievementType.HighMark;
			private const int Achievement02_GOAL = 1;
			private const String Achievement03_TEXT = "Collect {0} Coins";
			private const String Achievement03_QUOTE = "Anybody want a peanut?";
			private const GBAchievementType Achievement03_TYPE = GBAchievementType.Cumulative;
			private const int Achievement03_GOAL = 50;
			private const String Achievement04_TEXT = "Defeat {0} Boss Eels in 1 game";
			private const String Achievement04_QUOTE = "As you wish.";
			private const GBAchievementType Achievement04_TYPE = GBAchievementType.HighMark;
			private const int Achievement04_GOAL = 2;
			private const String Achievement05_TEXT = "Reach the Epic Levels";
			private const String Achievement05_QUOTE = "We are but poor circus performers...";
			private const GBAchievementType Achievement05_TYPE = GBAchievementType.HighMark;
			private const int Achievement05_GOAL = 26;


			public PBAchievement Achievement01;
			public PBAchievement Achievement02;
			public PBAchievement Achievement03;
			public PBAchievement Achievement04;
			public PBAchievement Achievement05;
			
			public PBGame1Achievements(string keyPrefix, GBValidatedPref parent) : base(keyPrefix, true, parent)
			{
				Achievement01 = new PBAchievement("1-", new GBValidatedInt("1", 0, 0, Achievement01_GOAL), Achievement01_TEXT, Achievement01_TYPE, Achievement01_QUOTE, this);
				Achievement02 = new PBAchievement("2-", new GBValidatedInt("2", 0, 0, Achievement02_GOAL), Achievement02_TEXT, Achievement02_TYPE, Achievement02_QUOTE, this);
				Achievement03 = new PBAchievement("3-", new GBValidatedInt("3", 0, 0, Achievement03_GOAL), Achievement03_TEXT, Achievement03_TYPE, Achievement03_QUOTE, this);
				Achievement04 = new PBAchievement("4-", new GBValidatedInt("4", 0, 0, Achievement04_GOAL), Achievement04_TEXT, Achievement04_TYPE, Achievement04_QUOTE, this);
				Achievement05 = new PBAchievement("5-", new GBValidatedInt("5", 0, 0, Achievement05_GOAL), Achievement05_TEXT, Achievement05_TYPE, Achievement05_QUOTE, this);
				AddAchievements( new PBAchievement[]{ Achievement01, Achievement02, Achievement03,Achievement04, Achievement05});
			}
		}
		
		/// <summary>
		/// Game 2's five achievements, at index 2 in AllGroups. Built the same way as game 1, with
		/// one active at a time.
		/// </summary>
		public class PBGame2Achievements : PBAchievementGroup
		{
			private const String Achievement01_TEXT  = "Collect {0} coins";
			private const String Achievement01_QUOTE = "The Cliffs of Insanity!";
			private const GBAchievementType Achievement01_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement01_GOAL = 50;

			private const String Achievement02_TEXT  = "Climb {0} meters total";
			private const String Achievement02_QUOTE = "Inconceivable.";
			private const GBAchievementType Achievement02_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement02_GOAL = 500;
			private const String Achievement03_TEXT  = "Dodge {0} boulders in 1 game";
			private const String Achievement03_QUOTE = "You keep using that word...";
			private const GBAchievementType Achievement03_TYPE  = GBAchievementType.HighMark;
			private const int Achievement03_GOAL = 25;
			private const String Achievement04_TEXT  = "Reach Hot Pursuit 2";
			private const String Achievement04_QUOTE = "Speed things up?";
			private const GBAchievementType Achievement04_TYPE  = GBAchievementType.HighMark;
			private const int Achievement04_GOAL = 2;
			private const String Achievement05_TEXT  = "Score {0} points";
			private const String Achievement05_QUOTE = "This is not as easy as it looks.";
			private const GBAchievementType Achievement05_TYPE  = GBAchievementType.HighMark;
			private const int Achievement05_GOAL = 400;

			public PBAchievement Achievement01;
			public PBAchievement Achievement02;
			public PBAchievement Achievement03;
			public PBAchievement Achievement04;
			public PBAchievement Achievement05;
			
			public PBGame2Achievements(string keyPrefix, GBValidatedPref parent) : base(keyPrefix, true, parent)
			{
				Achievement01 = new PBAchievement("1-", new GBValidatedInt("1", 0, 0, Achievement01_GOAL), Achievement01_TEXT, Achievement01_TYPE, Achievement01_QUOTE, this);
				Achievement02 = new PBAchievement("2-", new GBValidatedInt("2", 0, 0, Achievement02_GOAL), Achievement02_TEXT, Achievement02_TYPE, Achievement02_QUOTE, this);

				Achievement03 = new PBAchievement("3-", new GBValidatedInt("3", 0, 0, Achievement03_GOAL), Achievement03_TEXT, Achievement03_TYPE, Achievement03_QUOTE, this);
				Achievement04 = new PBAchievement("4-", new GBValidatedInt("4", 0, 0, Achievement04_GOAL), Achievement04_TEXT, Achievement04_TYPE, Achievement04_QUOTE, this);
				Achievement05 = new PBAchievement("5-", new GBValidatedInt("5", 0, 0, Achievement05_GOAL), Achievement05_TEXT, Achievement05_TYPE, Achievement05_QUOTE, this);
				AddAchievements( new PBAchievement[]{ Achievement01, Achievement02, Achievement03,Achievement04, Achievement05});
			}
		}

		/// <summary>
		/// Game 3's five achievements, at index 3 in AllGroups, with one active at a time.
		/// </summary>
		public class PBGame3Achievements : PBAchievementGroup
		{
			private const String Achievement01_TEXT  = "Slash {0} swords";
			private const String Achievement01_QUOTE = "I've never seen it's equal.";
			private const GBAchievementType Achievement01_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement01_GOAL = 250;
			private const String Achievement02_TEXT  = "Avoid {0} masks in 1 game";
			private const String Achievement02_QUOTE = "Hello, my name is Inigo Montoya...";
			private const GBAchievementType Achievement02_TYPE  = GBAchievementType.HighMark;
			private const int Achievement02_GOAL = 10;
			private const String Achievement03_TEXT  = "Reach {0} chests";
			private const String Achievement03_QUOTE = "You seem a decent fellow...";
			private const GBAchievementType Achievement03_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement03_GOAL = 10;
			private const String Achievement04_TEXT  = "Earn {0} hearts in 1 game";
			private const String Achievement04_QUOTE = "I'm not left handed either.";
			private const GBAchievementType Achievement04_TYPE  = GBAchievementType.HighMark;
			private const int Achievement04_GOAL = 2;
			private const String Achievement05_TEXT  = "Slash {0} gold swords in 1 game";
			private const String Achievement05_QUOTE = "You are wonderful!";
			private const GBAchievementType Achievement05_TYPE  = GBAchievementType.HighMark;
			private const int Achievement05_GOAL = 50;
			
			public PBAchievement Achievement01;
			public PBAchievement Achievement02;
			public PBAchievement Achievement03;
			public PBAchievement Achievement04;
			public PBAchievement Achievement05;
			
			public PBGame3Achievements(string keyPrefix, GBValidatedPref parent) : base(keyPrefix, true, parent)
			{
				Achievement01 = new PBAchievement("1-", new GBValidatedInt("1", 0, 0, Achievement01_GOAL), Achievement01_TEXT, Achievement01_TYPE, Achievement01_QUOTE, this);
				Achievement02 = new PBAchievement("2-", new GBValidatedInt("2", 0, 0, Achievement02_GOAL), Achievement02_TEXT, Achievement02_TYPE, Achievement02_QUOTE, this);
				Achievement03 = new PBAchievement("3-", new GBValidatedInt("3", 0, 0, Achievement03_GOAL), Achievement03_TEXT, Achievement03_TYPE, Achievement03_QUOTE, this);
				Achievement04 = new PBAchievement("4-", new GBValidatedInt("4", 0, 0, Achievement04_GOAL), Achievement04_TEXT, Achievement04_TYPE, Achievement04_QUOTE, this);
				Achievement05 = new PBAchievement("5-", new GBValidatedInt("5", 0, 0, Achievement05_GOAL), Achievement05_TEXT, Achievement05_TYPE, Achievement05_QUOTE, this);
				AddAchievements( new PBAchievement[]{ Achievement01, Achievement02, Achievement03,Achievement04, Achievement05});
			}
		}

		/// <summary>
		/// Game 4's five achievements, the last entry of AllGroups at index 4.
		/// </summary>
		public class PBGame4Achievements : PBAchievementGroup
		{
			private const String Achievement01_TEXT  = "Dodge {0} punches";
			private const String Achievement01_QUOTE = "I did that on purpose.";
			private const GBAchievementType Achievement01_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement01_GOAL = 40;
			private const String Achievement02_TEXT  = "Perform {0} rolls";
			private const String Achievement02_QUOTE = "I'll put down my sword...";
			private const GBAchievementType Achievement02_TYPE  = GBAchievementType.Cumulative;
			private const int Achievement02_GOAL = 20;
			private const String Achievement03_TEXT  = "Open {0} chests in 1 game";
			private const String Achievement03_QUOTE = "I don't even exercise.";
			private const GBAchievementType Achievement03_TYPE  = GBAchievementType.HighMark;
			private const int Achievement03_GOAL = 2;
			private const String Achievement04_TEXT  = "Damage Fezzik {0} times in 1 game.";
			private const String Achievement04_QUOTE = "I want you to feel you are doing well.";
			private const GBAchievementType Achievement04_TYPE  = GBAchievementType.HighMark;
			private const int Achievement04_GOAL = 100;
			private const String Achievement05_TEXT  = "Collect the peanut";
			private const String Achievement05_QUOTE = "Dream of large women.";
			private const GBAchievementType Achievement05_TYPE  = GBAchievementType.HighMark;
			private const int Achievement05_GOAL = 1;
			
			public PBAchievement Achievement01;
			public PBAchievement Achievement02;
			public PBAchievement Achievement03;
			public PBAchievement Achievement04;
			public PBAchievement Achievement05;
			

			
			public PBGame4Achievements(string keyPrefix, GBValidatedPref parent) : base(keyPrefix, true, parent)
			{
				Achievement01 = new PBAchievement("1-", new GBValidatedInt("1", 0, 0, Achievement01_GOAL), Achievement01_TEXT, Achievement01_TYPE, Achievement01_QUOTE, this);
				Achievement02 = new PBAchievement("2-", new GBValidatedInt("2", 0, 0, Achievement02_GOAL), Achievement02_TEXT, Achievement02_TYPE, Achievement02_QUOTE, this);
				Achievement03 = new PBAchievement("3-", new GBValidatedInt("3", 0, 0, Achievement03_GOAL), Achievement03_TEXT, Achievement03_TYPE, Achievement03_QUOTE, this);
				Achievement04 = new PBAchievement("4-", new GBValidatedInt("4", 0, 0, Achievement04_GOAL), Achievement04_TEXT, Achievement04_TYPE, Achievement04_QUOTE, this);
				Achievement05 = new PBAchievement("5-", new GBValidatedInt("5", 0, 0, Achievement05_GOAL), Achievement05_TEXT, Achievement05_TYPE, Achievement05_QUOTE, this);
				AddAchievements( new PBAchievement[]{ Achievement01, Achievement02, Achievement03,Achievement04, Achievement05});
			}
		}
		
		/// <summary>
		/// Five more achievements in the same layout, keyed "1-" to "5-" under whatever prefix its
		/// creator passes. They are one active at a time.
		/// </summary>
		public class PBGame5Achievements : PBAchievementGroup
		{
			private const String Achievement01_TEXT  = "Swap {0} cups in one game";
			private const int Achievement01_GOAL = 25;
			private const String Achievement01_QUOTE = "It is down to you, and it is down to me.";
			private const GBAchievementType Achievement01_TYPE  = GBAchievementType.Cumulative;
			private const String Achievement02_TEXT  = "Swap {0} cups";
			private const int Achievement02_GOAL = 200;
			private const String Achievement02_QUOTE = "Plato, Aristotle, Socrates?  Morons.";
			private const GBAchievementType Achievement02_TYPE  = GBAchievementType.Cumulative;
			private const String Achievement03_TEXT  = "Swap {0} cups in 1 game";
			private const int Achievement03_GOAL = 50;
			private const String Achievement03_QUOTE = "The battle of Wits has begun.";
			private const GBAchievementType Achievement03_TYPE  = GBAchievementType.HighMark;
			private const String Achievement04_TEXT  = "{0} Battle of Wits with a score of 150";
			private const int Achievement04_GOAL = 10;
			private const String Achievement04_QUOTE = "Truly you have a dizzying intelect.";
			private const GBAchievementType Achievement04_TYPE  = GBAchievementType.Cumulative;
			private const String Achievement05_TEXT  = "Swap {0} cups in one game";
			private const int Achievement05_GOAL = 100;
			private const String Achievement05_QUOTE = "You fool...";
			private const GBAchievementType Achievement05_TYPE  = GBAchievementType.HighMark;
			
			public PBAchievement Achievement01;
			public PBAchievement Achievement02;
			public PBAchievement Achievement03;
			public PBAchievement Achievement04;
			public PBAchievement Achievement05;
			
			public PBGame5Achievements(string keyPrefix, GBValidatedPref parent) : base(keyPrefix, true, parent)
			{
				Achievement01 = new PBAchievement("1-", new GBValidatedInt("1", 0, 0, Achievement01_GOAL), "Swap {0} cups in one game", Achievement01_TYPE, Achievement01_QUOTE, this);
				Achievement02 = new PBAchievement("2-", new GBValidatedInt("2", 0, 0, Achievement02_GOAL), Achievement02_TEXT, Achievement02_TYPE, Achievement02_QUOTE, this);
				Achievement03 = new PBAchievement("3-", new GBValidatedInt("3", 0, 0, Achievement03_GOAL), Achievement03_TEXT, Achievement03_TYPE, Achievement03_QUOTE, this);
				Achievement04 = new PBAchievement("4-", new GBValidatedInt("4", 0, 0, Achievement04_GOAL), Achievement04_TEXT, Achievement04_TYPE, Achievement04_QUOTE, this);
				Achievement05 = new PBAchievement("5-", new GBValidatedInt("5", 0, 0, Achievement05_GOAL), "Swap {0} cups in one game", Achievement05_TYPE, Achievement05_QUOTE, this);
				AddAchievements( new PBAchievement[]{ Achievement01, Achievement02, Achievement03,Achievement04, Achievement05});
			}
		}
		#endregion


		/// <summary>
		/// Same layout as the other game groups, with one active at a time through the true passed
		/// to the base constructor.
		/// </summary>
		public class PBGame6Achievements : PBAchievementGroup
		{
			private const String Achievement01_TEXT  = "Score {0} points";
			private const int Achievement01_GOAL = 100;
			private const String Achievement01_QUOTE = "...the trees are actually quite lovely.";
			private const GBAchievementType Achievement01_TYPE  = GBAchievementType.Cumulative;
			private const String Achievement02_TEXT  = "Avoid {0} fires";
			private const int Achievement02_GOAL = 100;
			private const String Achievement02_QUOTE = "The Fire Swamp certainly does keep you on your toes.";
			private const GBAchievementType Achievement02_TYPE  = GBAchievementType.Cumulative;
			private const String Achievement03_TEXT  = "Jump {0} Lightining Sands in one game";
			private const int Achievement03_GOAL = 25;
			private const String Achievement03_QUOTE = "We'll never survive...";
			private const GBAchievementType Achievement03_TYPE  = GBAchievementType.HighMark;
			private const String Achievement04_TEXT  = "Slay {0} ROUS";
			private const int Achievement04_GOAL = 100;
			private const String Achievement04_QUOTE = "Rodents of unusual size...";
			private const GBAchievementType Achievement04_TYPE  = GBAchievementType.Cumulative;
			private const String Achievement05_TEXT  = "Survive {0} seconds in the fire Swamp";
			private const int Achievement05_GOAL = 120;
			private const String Achievement05_QUOTE = "We did it.";
			private const GBAchievementType Achievement05_TYPE  = GBAchievementType.HighMark;

			public PBAchievement Achievement01;
			public PBAchievement Achievement02;
			public PBAchievement Achievement03;
			public PBAchievement Achievement04;
			public PBAchievement Achievement05;
			
			public PBGame6Achievements(string keyPrefix, GBValidatedPref parent) : base(keyPrefix, true, parent)
			{
				Achievement01 = new PBAchievement("1-", new GBValidatedInt("1", 0, 0, 100), Achievement01_TEXT, Achievement01_TYPE, Achievement01_QUOTE, this);
				Achievement02 = new PBAchievement("2-", new GBValidatedInt("2", 0, 0, 100), Achievement02_TEXT, Achievement02_TYPE, Achievement02_QUOTE, this);
				Achievement03 = new PBAchievement("3-", new GBValidatedInt("3", 0, 0, Achievement03_GOAL), Achievement03_TEXT, Achievement03_TYPE, Achievement03_QUOTE, this);
				Achievement04 = new PBAchievement("4-", new GBValidatedInt("4", 0, 0, 100), Achievement04_TEXT, Achievement04_TYPE, Achievement04_QUOTE, this);
				Achievement05 = new PBAchievement("5-", new GBValidatedInt("5", 0, 0, Achievement05_GOAL), Achievement05_TEXT, Achievement05_TYPE, Achievement05_QUOTE, this);
				AddAchievements( new PBAchievement[]{ Achievement01, Achievement02, Achievement03,Achievement04, Achievement05});
			}
		}

		/// <summary>
		/// Extends GBAchievement with a quote, a game-over display flag and a direct link to its
		/// group. IsActive and Unlock are overridden to follow the group's selection rule and to
		/// report analytics.
		/// </summary>
		public class PBAchievement : GBAchievement
		{
			/// <summary>
			/// Defaults to true. When true, Unlock reads PlayCount from PBSaveData's current game,
			/// so a null current game at that moment would throw a NullReferenceException.
			/// </summary>
			public bool sendGamePlayCount = true;
			public PBAchievement (string keyPrefix, GBValidatedInt count, String description, GBAchievementType type, string quote, PBAchievementGroup parent) : base(keyPrefix, count, description, type, parent)
			{
				Quote = quote;
				// Created under key "shown" with false as its initial argument and this
				// achievement as parent. Unlock sets it, and the group's game-over methods read
				// and clear it.
				showInGameOver = new GBValidatedBool("shown", false, this);
				// Kept alongside the base parent so that IsActive can call the group-specific
				// OneActiveAtATime and GetActiveAchievement.
				myGroup = parent;
			}

			public String Quote
			{
				get;
				private set;
			}

			/// <summary>
			/// True for every achievement when the group allows many to be active; otherwise true
			/// only for the group's chosen one. Example: items 1 and 2 are unlocked and 2 is still
			/// flagged for game over, so 2 is active; once its flag clears, 3 becomes active.
			/// </summary>
			public override bool IsActive()
			{
				return !myGroup.OneActiveAtATime || myGroup.GetActiveAchievement() == this;
			}

			private GBValidatedBool showInGameOver;
			private PBAchievementGroup myGroup;

			/// <summary>
			/// The base unlock runs first, then an "Award" design event keyed by this achievement's
			/// Key, then the game-over flag. With setNotification false it still unlocks and
			/// reports, but leaves the flag alone, so GetShowInGameOverAchievement will not return
			/// it.
			/// </summary>
			public override void Unlock(bool setNotification)
			{
				base.Unlock(setNotification);
				if(sendGamePlayCount)
				{
					GBAnalytics.Instance.TrackDesignEvent("Award", Key, null, PBSaveData.Instance.GetCurrentGame().PlayCount.Value);
				}
				else
				{
					GBAnalytics.Instance.TrackDesignEvent("Award", Key, null, null);

				}
				if (setNotification)
				{
					showInGameOver.Value = true;
				}
			}

			public bool ShowInGameOver()
			{
				return showInGameOver.Value;
			}
			
			/// <summary>
			/// Clears only this achievement's flag. GetShowInGameOverAchievement(true) and
			/// ClearShowInGameOverAchievement call it.
			/// </summary>
			public void ClearShowInGameOver()
			{
				showInGameOver.Value = false;
			}
		}
		
		/// <summary>
		/// Holds one set of achievements in insertion order. It answers the counts and decides
		/// which achievement is active for that set.
		/// </summary>
		public class PBAchievementGroup : GBPrefs
		{
			/// <summary>
			/// Filled only by AddAchievements from subclass constructors; position i holds ordinal
			/// i+1.
			/// </summary>
			private List<PBAchievement> items = new List<PBAchievement>();
			
			public PBAchievementGroup(string keyPrefix, bool oneActiveAtATime, GBValidatedPref parent) : base(keyPrefix, parent)
			{
				OneActiveAtATime = oneActiveAtATime;
			}

			/// <summary>
			/// Read by PBAchievement.IsActive. Because the setter is public, changing this after
			/// construction changes which achievements report active.
			/// </summary>
			public bool OneActiveAtATime {get;set;}
			/// <summary>
			/// Appends in the given order without checking for duplicates. An achievement added
			/// twice would be counted twice in every total and subscribed twice by the registry
			/// loops.
			/// </summary>
			protected void AddAchievements(params PBAchievement[] achievements)
			{
				for(int i = 0; i < achievements.Length; i++)
				{
					items.Add(achievements[i]);
				}
			}

			/// <summary>
			/// Ordinals start at 1, so GetAchievement(1) is items[0]. Zero, or a value above
			/// AchievementCount(), throws ArgumentOutOfRangeException.
			/// </summary>
			public PBAchievement GetAchievement(int ordinal)
			{
				return items[ordinal-1];
			}

			public int AchievementCount()
			{
				return items.Count;
			}
	
			/// <summary>
			/// Counts the items whose IsUnlocked is true; returns 0 for an empty group.
			/// </summary>
			public int EarnedCount()
			{
				int count = 0;
				for(int i = 0; i < items.Count; i++)
				{
					if (items[i].IsUnlocked())
					{
						count++;
					}
				}
				return count;
			}

			/// <summary>
			/// Counts the items reporting IsNew, which PBAchievement inherits from GBAchievement
			/// without overriding.
			/// </summary>
			public int NewCount()
			{
				int count = 0;
				for(int i = 0; i < items.Count; i++)
				{
					if (items[i].IsNew())
					{
						count++;
					}
				}
				return count;
			}

			/// <summary>
			/// Returns the first flagged item in list order, or null if none is flagged. With
			/// clearFlag true only that item's flag is cleared, so a second flagged item is
			/// returned on the next call. With false the group is left unchanged.
			/// </summary>
			public PBAchievement GetShowInGameOverAchievement(bool clearFlag)
			{
				for(int i = 0; i < items.Count; i++)
				{
					if(items[i].ShowInGameOver())
					{
						if(clearFlag)
						{
							items[i].ClearShowInGameOver();
						}
						return items[i];
					}
				}
				return null;
			}

			/// <summary>
			/// Clears every flagged item in one pass, unlike GetShowInGameOverAchievement, which
			/// clears at most one.
			/// </summary>
			public void ClearShowInGameOverAchievement()
			{
				for(int i = 0; i < items.Count; i++)
				{
					if(items[i].ShowInGameOver())
					{
						items[i].ClearShowInGameOver();
					}
				}
			}

			/// <summary>
			/// Picks a flagged achievement first, so a just-unlocked achievement stays active until
			/// its flag is cleared; otherwise it picks the first locked item. Returns null when all
			/// items are unlocked and none is flagged, and then IsActive is false for every member
			/// of a one-at-a-time group.
			/// </summary>
			public PBAchievement GetActiveAchievement()
			{
				PBAchievement result = GetShowInGameOverAchievement(false); // we aren't clearing...

				if(result == null)
				{
					// Scans in insertion order, so achievements are worked through in the order
					// AddAchievements received them.
					for(int i = 0; i < items.Count; i++)
					{
						if(!items[i].IsUnlocked())
						{
							result = items[i];
							break;
						}
					}
				}

				return result;
			}
		}

    /// <summary>
    /// Marked volatile so the null check outside the lock sees a fully published instance.
    /// </summary>
    private static volatile PBAchievements instance;

    /// <summary>
    /// Lazily builds the single registry with double-checked locking. The first check skips the
    /// lock once the instance exists. The second, inside the lock, stops two threads that both saw
    /// null from each building one.
    /// </summary>
    public static PBAchievements Instance
    {
      get
      {
        if (instance == null) 
        {
          lock(syncRoot) 
          {
            if (instance == null) 
            {
              // Construction builds every group and calls Save, so it happens only on the first
              // access.
              instance = new PBAchievements();
            }
          }
        }
        return instance;
      }
    }
	}
}
