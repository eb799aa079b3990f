/*
 * Persistent player data built on GBPrefs. One lazily created singleton holds a globals group and
 * five per-game groups, each a child prefs node with its own key prefix. Unlock checks combine a
 * purchase flag with the earned achievement count from PBAchievements. Each mutating method on the
 * globals calls Save right after it changes a value.
 */
using UnityEngine;
using System;
using Rentavel;

namespace DorriNix
{
	public class PBSaveData : GBPrefs
	{
		private const int GAME_MENU_SLOTS = 5;
		public const int PLAYABLE_GAMES_COUNT = 4;
		public const int FREE_PILL_COUNT = 5;
		public const int MIRACLE_PILL_PURCHASE_QUANTITY = 20;

		/// <summary>
		/// Earned achievements needed per game index: index 0 needs 0, index 1 needs 1, index 2
		/// needs 3, index 3 needs 6.
		/// </summary>
		public static int[] STARS_TO_UNLOCK_GAME = new int[] {0, 1, 3, 6, 10, 13};

		public PBGlobals Globals;
		public PBGameData[] Games;

		public PBGameData EelsGame;
		public PBGameData CliffsGame;
		public PBGameData SteelGame;
		public PBGameData StrengthGame;
		public PBGameData WitsGame;

		/// <summary>
		/// The constructor is private; Instance builds the single object, then Validate and Save
		/// run once all children exist.
		/// </summary>
		private PBSaveData() : base("PB-")
		{
			Globals = new PBGlobals("Globals-", this);
			EelsGame = new PBGameData("G1-", 1, false, this);
			CliffsGame = new PBGameData("G2-", 2, false, this);
			SteelGame = new PBGameData("G3-", 3, false, this);
			StrengthGame = new PBGameData("G4-", 4, false, this);
			WitsGame = new PBGameData("G5-", 5, true, this);
			
			Games = new PBGameData[] {EelsGame, CliffsGame, SteelGame, StrengthGame, WitsGame};
			
			Validate();
			Save();
		}

		public void SetAudioVolume()
		{
			// Audio is all or nothing: each flag maps to volume 1 or 0.
			GBAudioManager.Instance.SfxVolume = Globals.PlaySFX.Value ? 1.0f : 0.0f;
		 	GBAudioManager.Instance.MusicVolume  = Globals.PlayMusic.Value ? 1.0f : 0.0f;
		}

		public PBGameData GetCurrentGame()
		{
			return Games[Globals.ActiveGameIndex.Value];
		}

		public bool IsGameUnlocked(int gameIndex)
		{	// are the games unlocked
			// Example: with no unlock purchase and 3 achievements earned, index 2 is unlocked and
			// index 3, needing 6, is not.
			return Globals.DidPurchaseUnlockAllGames() || (PBAchievements.Instance.EarnedCount(true) >= STARS_TO_UNLOCK_GAME[gameIndex]);
		}

		public bool IsGameNewToUser(int gameIndex)
		{
			return IsGameUnlocked(gameIndex) && (Games[gameIndex].PlayCount.Value == 0);
		}

		/// <summary>
		/// Example on a fresh save with nothing earned: only index 0 is unlocked and unplayed, and
		/// WitsGame is skipped as coming soon, so the result is 1.
		/// </summary>
		public int NewGameCount()
		{
			int count = 0;

			for(int i = 0; i < Games.Length; ++i)
			{
				if(Games[i].IsComingSoon == false)
				if(IsGameNewToUser(i))
				{
					count += 1;
				}
			}

			return count;
		}

		public bool ShouldShowRateDialog()
		{
			// Needs game index 2 unlocked, no earlier rate dialog, and Achievement01 of the meta
			// set still locked.
			return IsGameUnlocked(2) && (DidShowRateDialog() == false) && (PBAchievements.Instance.Meta_Achievements.Achievement01.IsUnlocked() == false);
		}
		
		public void SetShowedRateDialog()
		{
			Globals.ShowedRateDialog.Value = true;
			Save();
		}
		
		public bool DidShowRateDialog()
		{
			return Globals.ShowedRateDialog.Value;
		}

		public class PBGlobals : GBPrefs
		{
			public GBValidatedInt ActiveGameIndex;
			public GBValidatedBool ShowInstructions;
			public GBValidatedBool ShowMiraclePill;
			public GBValidatedBool PlayMusic;
			public GBValidatedBool PlaySFX;
			public GBValidatedBool ShowedRateDialog;
			private GBValidatedInt MiraclePills;
			private GBValidatedBool UnlockGames;
			private GBValidatedBool UnlockAwards;

			public PBGlobals(string key, GBValidatedPref parent) : base(key, parent)
			{
				ShowInstructions = new GBValidatedBool("ShowInstructions", true, this);
				ShowMiraclePill = new GBValidatedBool("ShowMiraclePills", true, this);
				PlayMusic = new GBValidatedBool("Music", true, this);
				PlaySFX = new GBValidatedBool("SFX", true, this);
				UnlockGames = new GBValidatedBool("UnlockGames", false, this);
				UnlockAwards = new GBValidatedBool("UnlockAwards", false, this);
				ShowedRateDialog = new GBValidatedBool("ShowedRateDialog", false, this);
				MiraclePills = new GBValidatedInt("PillCount", FREE_PILL_COUNT, 0, int.MaxValue, this);
				ActiveGameIndex = new GBValidatedInt("CurGame", 0, 0, PLAYABLE_GAMES_COUNT, this);
			}

			public bool ShowMiraclePillDialog()
			{
				// The dialog shows while its flag is on or while any pills remain.
				return ShowMiraclePill.Value || (MiraclePills.Value > 0);
			}

			public void PurchasedMiraclePills()
			{
				// One purchase adds 20 pills.
				MiraclePills.Add(MIRACLE_PILL_PURCHASE_QUANTITY);
				Save();
			}

			public void UseMiraclePill()
			{
				// Each use advances Achievement03 of the meta set by one before the count drops.
				PBAchievements.Instance.Meta_Achievements.Achievement03.Update(1);
				MiraclePills.AddClamp(-1);
				Save();
			}

			public int GetMiraclePillCount()
			{
				return MiraclePills.Value;
			}

			public void PurchaseUnlockAllAwards()
			{
				UnlockAwards.Value = true;
				Save();
			}

			public bool DidPurchaseUnlockAllAwards()
			{
				return UnlockAwards.Value;
			}

			public void PurchaseUnlockAllGames()
			{
				UnlockGames.Value = true;
				Save();
			}

			public bool DidPurchaseUnlockAllGames()
			{
				return UnlockGames.Value;
			}

			public string GetGameAnalyticsName()
			{
				// Turns the zero-based index into a one-based name: index 0 gives "Game1".
				return "Game" + (this.ActiveGameIndex.Value + 1);
			}
		}

		public class PBGameData : GBPrefs
		{
			public const int MAX_STARS_PER_GAME = 5;

			public GBValidatedInt HighScore;
			public GBValidatedInt PlayCount;

			public PBGameData(String key, int ordinal, bool isComingSoon, GBValidatedPref parent) : base(key, parent)
			{
				HighScore = new GBValidatedInt("HighScore", 0, 0, int.MaxValue, this);
				PlayCount = new GBValidatedInt("PlayCount", 0, 0, int.MaxValue, this);
				// Ordinal is one-based (G1 is 1) and keys the PBAchievements lookup, while the
				// Games array index is zero-based.
				Ordinal = ordinal;
				IsComingSoon = isComingSoon;
			}

			public int Ordinal { get; private set; }
			public bool IsComingSoon { get; private set; }

			public int StarCount()
			{
				return PBAchievements.Instance.GetGame(Ordinal).EarnedCount();
			}

			public bool CompletedAllChallenges()
			{
				// All challenges count as complete at 5 earned achievements for this game.
				return StarCount() >= MAX_STARS_PER_GAME;
			}
			
			public GBAchievement GetShowInGameOverAchievement(bool clearFlag)
			{
				return PBAchievements.Instance.GetGame(Ordinal).GetShowInGameOverAchievement(clearFlag);
			}
		}

 		// Code for Thread-Safe Singleton Pattern with Double Check Locking
		private static volatile PBSaveData instance;
		/// <summary>
		/// The outer null test skips the lock once the object is built. The inner test stops two
		/// threads from both constructing. The field is volatile so every thread sees the built
		/// instance.
		/// </summary>
		private static object syncRoot = new System.Object();
		public static PBSaveData Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
						{
							instance = new PBSaveData();
						}
					}
				}
				
				return instance;
			}
		}
	}
}
