/*
 * Scene controller for the eel game. It holds the enemy pools, spawn point pools and scene objects
 * that the levels use. It starts a state machine at "Reset", disables touch splash input during
 * pause and records end-of-game stats once per game.
 */
using System;
using UnityEngine;
using Rentavel;

namespace DorriNix
{
	public sealed class PBEelGameController : PBGameController
	{
		public GameObject SceneRoot;
		public AudioClip BossBattleStinger;
		public PBSplash TouchSplashes;
		public PBButterCup Buttercup;
		public GameObject EnemiesRoot;
		public GameObject MissedClick;
		public GameObject SceneryRoot;
		public EffectManager WaveTitleAnim;
		public EffectManager WaveDescriptionAnim;
		public EffectManager WaveTipAnim;
		public PBEelEnemyPool Boss;
		public PBEelEnemyPool Grunts;
		public PBEelEnemyPool Children;
		public PBEelEnemyPool SuperSoldiers;
		public GBSpawnPointPool SpawnPointsCircle15;
		public GBSpawnPointPool SpawnPointsCircle16;
		public GBSpawnPointPool SpawnPointsCircle32;
		public GBSpawnPointPool SpawnPointsCircle16_MissedClick;
		public GBSpawnPointPool SpawnPointsTop;
		public GBSpawnPointPool SpawnPointsBottom;
		public GBSpawnPointPool SpawnPointsLeft;
		public GBSpawnPointPool SpawnPointsRight;
		public GBSpawnPointPool SpawnPointTopEdges;
		public GBSpawnPointPool SpawnPointBottomEdges;
		public GBSpawnPointPool SpawnPointLeftEdges;
		public GBSpawnPointPool SpawnPointRightEdges;
		public GBSpawnPointPool SpawnPointsInvaders;
		public GBSpawnPointPool SpawnPointsInvadersMothership;
		public GBSpawnPointPool SpawnPointsFountain;
		public GBSpawnPointPool SpawnPointsHemisphere;
		public GBSpawnPointPool SpawnPointBoss;
		public GBSpawnPointPool SpawnPointBoss2;
		public GBSpawnPointPool SpawnPointBossBottomLeft;
		public GBSpawnPointPool SpawnPointBossGrunts;
		public AudioClip[] MovieDialog;
		
		/// <summary>
		/// Saved input state, so resuming restores what was set before the pause instead of forcing
		/// input on.
		/// </summary>
		private bool SplashesEnabledWhenPaused;

		/// <summary>
		/// States must be registered before Machine.Start names "Reset".
		/// </summary>
		protected override void Start() 
		{
			base.Start();
			Machine.AddState(new PBEelState_Reset(this));
			Machine.AddState(new PBEelState_NewGame(this));
			Machine.Start("Reset", null);
		}

		public override string GetPlayStateName()
		{
			return "New Game";
		}

		public override void PauseButtonPressed()
		{
			SplashesEnabledWhenPaused = TouchSplashes.EnableInput;
			TouchSplashes.EnableInput = false;
		}

		public override void ResumeButtonPressed()
		{
			TouchSplashes.EnableInput = SplashesEnabledWhenPaused;
		}

		/// <summary>
		/// The DidEndGameStats guard makes repeat calls return false. A game that didn't end clears
		/// the show-in-game-over achievement. SetMax updates the high score and reports whether the
		/// score is new, which is returned after saving and reporting the score to leaderboard 0.
		/// </summary>
		public override Boolean DoGameEndStats(Boolean gameWasOver)
		{
			if (!PBMetaGameLogic.Instance.DidEndGameStats)
			{
				PBMetaGameLogic.Instance.DidEndGameStats = true;
				if (!gameWasOver)
				{
					PBAchievements.Instance.Game1_Achievements.ClearShowInGameOverAchievement();
				}
				PBAchievements.Instance.Save();
				var isNewHiScore = PBSaveData.Instance.EelsGame.HighScore.SetMax(PBMetaGameLogic.Instance.Score);
				PBSaveData.Instance.Save();
				GBGameServices.Instance.ReportScore(PBLeaderboards.GetLeaderboardID(0), PBMetaGameLogic.Instance.Score);
				return isNewHiScore;
			}
			return false;
		}
	}
}
