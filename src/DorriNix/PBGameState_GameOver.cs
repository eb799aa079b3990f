/*
 * Handles game over. On entry it records end-of-game stats, resets the leaderboard slots, sends
 * analytics, announces a new high score and disables HUD buttons. Its action hides the HUD, brings
 * on the dialog, requests leaderboard data and then polls. Replay moves the dialog off and goes
 * back to the show HUD state, while menu is handled by the controller. On exit it removes the
 * button handlers, hides the dialog and resets the score.
 */
namespace DorriNix
{
	using System;
	using System.Collections;
	using Rentavel;
	using UnityEngine;

	public class PBGameState_GameOver : PBGameState
	{
		public const string NAME = "Game_Over";

		private bool replay;
		private bool newHighScore;

		public Action PreRemoveGameOverDialogCallback { get; set; }

		public PBGameState_GameOver( PBGameController controller )
			: base( controller )
		{
		}
	
		public override GBStartNextState DoEnable()
		{
			this.replay = false;
			this.ControllerBase.Gui.GameOver.PrepForDisplay();

			// get game stats
			this.newHighScore = this.ControllerBase.DoGameEndStats( true );
			// update rank
			this.ControllerBase.Gui.GameOver.Leaderboard.SetDefaultState();

			GBAnalytics.Instance.TrackDesignEventWithArea(PBSaveData.Instance.Globals.GetGameAnalyticsName(), PBSaveData.Instance.Globals.GetGameAnalyticsName(), "MiraclePillsUsed" , null, PBMetaGameLogic.Instance.MiraclePillsUsedThisGame );
			GBAnalytics.Instance.TrackDesignEventWithArea(PBSaveData.Instance.Globals.GetGameAnalyticsName(), PBSaveData.Instance.Globals.GetGameAnalyticsName(), "Score" , null, PBMetaGameLogic.Instance.Score );

			// alert in-game if new high score
			if( this.newHighScore )
			{
				GBGameServices.Instance.ShowBanner( "New High Score", "" + PBMetaGameLogic.Instance.Score + " is your personal best!" );
			}
			
			this.ControllerBase.DisableHudButtons();

			return null;
		}
		
		public override void DoDisable()
		{
			this.DisableButtons();
			this.ControllerBase.Gui.GameOver.SetInactive();
			// The score is reset only on exit, after the banner and UpdateInfo have read it.
			PBMetaGameLogic.Instance.ResetScore();
		}
		
		public override IEnumerator DoAction()
		{
			yield return this.ControllerBase.Gui.Hud.HideHud( this.ControllerBase );
			// UpdateInfo is passed to MoveOn so the dialog contents are filled in as part of
			// moving it on.
			yield return this.ControllerBase.Gui.GameOver.MoveOn( this.ControllerBase, this.UpdateInfo );
			
			// get leaderboard for highest count only
			this.ControllerBase.Gui.GameOver.LoadLeaderboardData();
			
			// subscribe only after game over screen is up
			this.ControllerBase.Gui.GameOver.replayButton.Triggered += this.OnReplayButton;
			// The menu goes through the controller, which fades out to the main menu.
			// DisableButtons removes these three handlers again on replay or exit.
			this.ControllerBase.Gui.GameOver.menuButton.Triggered += this.ControllerBase.MenuButtonPressed;
			this.ControllerBase.Gui.GameOver.Leaderboard.LoginButton.Triggered += this.ControllerBase.LeaderboardButtonPressed;
			
			// wait for replay of menu
			while(true)
			{
				// OnReplayButton sets the replay flag, and this loop checks it once per update.
				if( this.replay )
				{
					if( null != this.PreRemoveGameOverDialogCallback )
					{
						this.PreRemoveGameOverDialogCallback();
					}
					yield return this.ControllerBase.Gui.GameOver.MoveOff( this.ControllerBase );
					// Yielding GBStartNextState switches the machine to the show HUD state for a
					// new round.
					yield return new GBStartNextState( PBGameState_ShowHud.NAME );
				}
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}
		
		private void UpdateInfo()
		{
			this.ControllerBase.Gui.GameOver.newHighScoreText.SetActive( this.newHighScore );
			this.ControllerBase.Gui.GameOver.score.SetText( "Score: " + PBMetaGameLogic.Instance.Score, false );
			this.ControllerBase.Gui.GameOver.unlocked.SetActive(false);
			this.ControllerBase.Gui.GameOver.UpdateAwardText( this.newHighScore );
		}
		
		private void OnReplayButton( object sender, EventArgs args )
		{
			this.DisableButtons();
			this.replay = true;
		}
		
		private void DisableButtons()
		{
			this.ControllerBase.Gui.GameOver.replayButton.Triggered -= this.OnReplayButton;
			this.ControllerBase.Gui.GameOver.menuButton.Triggered -= this.ControllerBase.MenuButtonPressed;
			this.ControllerBase.Gui.GameOver.Leaderboard.LoginButton.Triggered -= this.ControllerBase.LeaderboardButtonPressed;
		}
		
		public override string Name()
		{
			return NAME;
		}
	} // PBGameState_GameOver
}
