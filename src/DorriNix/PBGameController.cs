/*
 * Runs one game scene through a state machine. Start hides the GUI controller it finds and builds
 * the machine with slideshow, instructions, game over, fade out and show HUD states, keeping the
 * game over and show HUD states for direct use. Pause can start from the HUD pause button, from
 * Escape while HUD buttons are enabled, or from the app being paused with auto pause on. All three
 * end in one handler that pauses the machine, stops time and opens the pause dialog. Resume and
 * menu undo that, and subclasses supply end-of-game stats and the name of their play state.
 */
namespace DorriNix
{
	using System;
	using Rentavel;
	using UnityEngine;

	public abstract class PBGameController : GBMonoBehaviour
	{
		private PBGameGUIController _Gui;

		[SerializeField, HideInInspector]
		private GBStateMachine _stateMachine;

		public PBGameGUIController Gui { get; private set; }

		public PBGameState_GameOver GameOverState { get; private set; }

		public PBGameState_ShowHud ShowHudState { get; private set; }

		public AudioClip earnHeartClip;

		private bool PauseKeyEnabled = false;

		// a state machine contains a series of states.  only one state is active at time
		//	a state machine is quite similar to a coroutine except that it allows for easy branching in control flow
		public GBStateMachine Machine
		{
			get
			{
				return this._stateMachine;
			}
			private set
			{
				this._stateMachine = value;
			}
		}

		private void Awake()
		{
			// Additive loading adds the "GameMeta" scene's objects to this scene instead of
			// replacing it.
			Application.LoadLevelAdditive( "GameMeta" );
		}

		// pause                                                                          //
		private void OnApplicationPause( bool pauseStatus )
		{
			// Only the switch into background pauses the game; returning to the app leaves it
			// paused until the player resumes.
			if( pauseStatus && PBMetaGameLogic.Instance.AutoPauseEnabled )
			{
				this.PauseButtonPressed( this, null );
			}
		}

		protected virtual void Start()
		{
			PBGameGUIController[] guiControllers = FindObjectsOfType<PBGameGUIController>();
			// Takes the first GUI controller found, so at least one must exist in the loaded
			// scenes.
			this.Gui = guiControllers[0];
			this.Gui.gameObject.SetActive( false );
			
			this.Machine = new GBStateMachine( this );
			
			this.Machine.AddState( new PBGameState_Slideshow( this ) );
			this.Machine.AddState( new PBGameState_Instructions( this ) );
			this.GameOverState = this.Machine.AddState( new PBGameState_GameOver( this ) ) as PBGameState_GameOver;
			this.Machine.AddState( new PBGameState_FadeOut( this ) );
			this.ShowHudState = this.Machine.AddState(new PBGameState_ShowHud(this)) as PBGameState_ShowHud;
		}

		private void OnDisable()
		{
			this.Machine.Stop();
			PauseKeyEnabled = false;
		}

		public void EnableHudButtons()
		{
			// Removing before adding keeps a single subscription when this runs more than once, so
			// one press pauses only once.
			this.Gui.Hud.pauseButton.Triggered -= this.PauseButtonPressed;
			this.Gui.Hud.pauseButton.Triggered += this.PauseButtonPressed;
			PauseKeyEnabled = true;
		}

		public void DisableHudButtons()
		{
			this.Gui.Hud.pauseButton.Triggered -= this.PauseButtonPressed;
			PauseKeyEnabled = false;
		}

		private void Update()
		{
			// Escape is ignored while the pause dialog is still animating off, so a quick second
			// press does not reopen it partway through.
			if( PauseKeyEnabled && !Machine.Paused() && !Gui.PauseDialog.AnimatingOff && Input.GetKeyDown( KeyCode.Escape ) )
			{
				PauseButtonPressed( null, null );
			}
		}

		private void PauseButtonPressed( object sender, EventArgs args )
		{
			if( !Machine.Paused() )
			{
				Machine.Pause();
				// A time scale of zero freezes time-scaled motion while the dialog is up;
				// ResumeMachine sets it back to 1.
				Time.timeScale = 0.0f;

				Gui.PauseDialog.gameObject.SetActive( true, GBActiveScopeFlags.All );
				Gui.PauseDialog.AnimateOn( this );
				Gui.PauseDialog.EnableButtons( this.ResumeButtonPressed, this.MenuButtonPressed );

				// The parameterless virtual hook runs after the base pause work is done.
				this.PauseButtonPressed();
			}
		}

		//for subclasses
		public void ResumeButtonPressed( object sender, EventArgs args )
		{
			if( Machine.Paused() )
			{
				this.ResumeMachine( Machine );

				Gui.PauseDialog.AnimateOff( this );
				Gui.PauseDialog.DisableButtons( this.ResumeButtonPressed, this.MenuButtonPressed );

				this.ResumeButtonPressed();
			}
		}

		public virtual void PauseButtonPressed() { }

		public virtual void ResumeButtonPressed() { }

		public void MenuButtonPressed( object sender, EventArgs args )
		{
			Gui.PauseDialog.DisableButtons( this.ResumeButtonPressed, this.MenuButtonPressed );

			// The menu is reached both from the pause dialog and from the game over dialog, so
			// time is reset here. ResumeMachine does nothing when the machine is not paused.
			Time.timeScale = 1.0f;
			// false tells the subclass that the game ended by leaving, not by game over.
			this.DoGameEndStats( false );
			this.ResumeMachine( Machine );
			Machine.PushState( PBGameState_FadeOut.NAME );
			this.DisableHudButtons();
		}

		public void LeaderboardButtonPressed( object sender, EventArgs args )
		{
			string leaderboardID = PBLeaderboards.GetLeaderboardID( PBSaveData.Instance.Globals.ActiveGameIndex.Value );
			GBGameServices.Instance.ShowLeaderboardUI( leaderboardID );
		}

		public void ResumeMachine( GBStateMachine machine )
		{
			if( machine.Paused() )
			{
				machine.Resume();
				Time.timeScale = 1.0f;
			}
		}

		[System.Diagnostics.Conditional( "UNITY_EDITOR" )]
		private void Reset()
		{
			if( this.EnforceOnePerGameScene() )
			{
				return;
			}
		}

		/// <summary>
		/// Does the game end stats.
		/// </summary>
		/// <returns>True if the best score changed (improved)</returns>
		public abstract bool DoGameEndStats( bool wasGameOver );

		public abstract string GetPlayStateName();
	}
}
